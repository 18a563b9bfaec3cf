// Stand-in for the DevExpress WPF controls that the project uses (NavBar, Grid, Scheduler), shown plainly.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraScheduler;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/navbar", "DevExpress.Xpf.NavBar")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.NavBar
{
    public enum DisplaySource
    {
        Items,
        Content
    }

    /// <summary>
    /// 导航组：标题、内容和单击事件
    /// </summary>
    public class NavBarGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(NavBarGroup));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(NavBarGroup), new PropertyMetadata(true));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public DisplaySource DisplaySource { get; set; }

        public object Content { get; set; }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            if (null != Click)
            {
                Click(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// 导航栏：每个可见组一个标题按钮，单击标题显示该组内容并触发其Click
    /// </summary>
    [ContentProperty("Groups")]
    public class NavBarControl : DockPanel
    {
        private readonly ContentControl groupContent = new ContentControl();

        public NavBarControl()
        {
            Groups = new Collection<NavBarGroup>();
            Loaded += OnLoaded;
        }

        public Collection<NavBarGroup> Groups { get; private set; }

        /// <summary>
        /// This stub builds the header buttons once, when the control loads, so groups added to
        /// Groups afterwards get no button. DevExpress follows changes to its group collection.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            foreach (NavBarGroup group in Groups)
            {
                var header = new Button();
                header.SetBinding(ContentControl.ContentProperty, new Binding("Header") { Source = group });
                header.SetBinding(VisibilityProperty, new Binding("IsVisible") { Source = group, Converter = new BooleanToVisibilityConverter() });
                header.Click += (s, args) => ShowGroup(group, true);
                SetDock(header, Dock.Top);
                Children.Add(header);
            }

            Children.Add(groupContent);
            foreach (NavBarGroup group in Groups)
            {
                if (group.IsVisible)
                {
                    ShowGroup(group, false);
                    break;
                }
            }
        }

        private void ShowGroup(NavBarGroup group, bool isClick)
        {
            groupContent.Content = group.Content;
            if (isClick)
            {
                group.RaiseClick();
            }
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(object newRow)
        {
            NewRow = newRow;
        }

        public object NewRow { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class TreeListView
    {
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        internal void RaiseFocusedRowChanged(object sender, object newRow)
        {
            if (null != FocusedRowChanged)
            {
                FocusedRowChanged(sender, new FocusedRowChangedEventArgs(newRow));
            }
        }
    }

    public class TreeListColumn
    {
        public string FieldName { get; set; }
    }

    /// <summary>
    /// 列表：每行显示第一列的字段，选中行改变时触发View.FocusedRowChanged
    /// </summary>
    public class TreeListControl : ListBox
    {
        public TreeListControl()
        {
            View = new TreeListView();
            Columns = new List<TreeListColumn>();
        }

        public TreeListView View { get; private set; }

        public List<TreeListColumn> Columns { get; set; }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            // This stub shows only the first column. The DevExpress TreeListControl shows every
            // column.
            if (0 < Columns.Count)
            {
                ((ListBoxItem)element).SetBinding(ContentControl.ContentProperty, Columns[0].FieldName);
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            View.RaiseFocusedRowChanged(this, SelectedItem);
        }
    }
}

namespace DevExpress.Xpf.Scheduler
{
    public class EditAppointmentFormEventArgs : EventArgs
    {
        public EditAppointmentFormEventArgs(Appointment appointment)
        {
            Appointment = appointment;
        }

        public Appointment Appointment { get; private set; }
    }

    /// <summary>
    /// 日程控件：每个日程一行（主题、类型、时间、重复），触发编辑和删除事件
    /// </summary>
    public class SchedulerControl : ListBox
    {
        public event EventHandler<EditAppointmentFormEventArgs> EditAppointmentFormShowing;

        public event EventHandler<PersistentObjectCancelEventArgs> AppointmentDeleting;

        public void ShowEditAppointmentForm(Appointment apt)
        {
            if (null != EditAppointmentFormShowing)
            {
                EditAppointmentFormShowing(this, new EditAppointmentFormEventArgs(apt));
            }
        }

        /// <summary>
        /// This stub only raises AppointmentDeleting and never removes the appointment. DevExpress
        /// deletes it unless a handler sets Cancel.
        /// </summary>
        public void DeleteAppointment(Appointment apt)
        {
            if (null != AppointmentDeleting)
            {
                AppointmentDeleting(this, new PersistentObjectCancelEventArgs(apt));
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var apt = (Appointment)item;
            string repeat = AppointmentType.Pattern != apt.Type ? string.Empty
                : RecurrenceType.Weekly == apt.RecurrenceInfo.Type ? apt.RecurrenceInfo.WeekDays.ToString() : RecurrenceType.Daily.ToString();
            string times = apt.AllDay ? string.Empty : string.Format("{0:t} - {1:t}", apt.Start, apt.End);
            ((ListBoxItem)element).Content = string.Format("{0}  [{1}]  {2:d} {3}  {4}", apt.Subject, apt.Location, apt.Start, times, repeat);
        }
    }
}
