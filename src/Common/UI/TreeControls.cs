/*
 * Provides two selectors for plan management. One is a camera tree whose PlanCameraTreeViewModel
 * is created and loaded in the constructor. The other is an alarm area list filled once from
 * PlanManagementBusiness, which exposes its view's focused-row event.
 */
using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.CommonBusiness.Plan;

namespace JALLATIX.CU.Common.UI
{
    /// <summary>
    /// 计划管理的摄像机树
    /// </summary>
    public class CtrlPlanCameraTree : BaseUserControl
    {
        public CtrlPlanCameraTree()
        {
            ViewModel = new PlanCameraTreeViewModel();
            ViewModel.LoadData();
            var tree = new TreeView { ItemsSource = ViewModel.Tree.Items, DisplayMemberPath = "CameraName" };
            // Any node that is not a TreeItemBase reaches SelectSingleItem as null.
            tree.SelectedItemChanged += (sender, e) => ViewModel.Tree.SelectSingleItem(e.NewValue as TreeItemBase);
            Content = tree;
        }

        public PlanCameraTreeViewModel ViewModel { get; private set; }
    }

    /// <summary>
    /// 报警区域列表
    /// </summary>
    public class CtrlAlarmAreaTree : TreeListControl
    {
        public CtrlAlarmAreaTree()
        {
            Columns.Add(new TreeListColumn { FieldName = "Entity.AlarmAreaName" });
            // Each entity is wrapped in an item view model, so the column path
            // Entity.AlarmAreaName binds through the wrapper.
            ItemsSource = new PlanManagementBusiness().GetAlarmAreaList().Select(a => new AlarmAreaItemViewModel { Entity = a }).ToList();
        }

        /// <summary>
        /// Adding or removing a handler attaches it to, or detaches it from, the view's event
        /// directly.
        /// </summary>
        public event FocusedRowChangedEventHandler FocusRowChanged
        {
            add { View.FocusedRowChanged += value; }
            remove { View.FocusedRowChanged -= value; }
        }
    }
}
