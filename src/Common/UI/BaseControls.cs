/*
 * Empty base classes wrap WPF and DevExpress controls. MainControl builds its content once, on its
 * first Loaded event, by calling SetControls; subclasses place two elements in a DockPanel through
 * AddControls.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.NavBar;

namespace JALLATIX.CU.Common.UI
{
    public class BaseUserControl : UserControl
    {
    }

    public class BaseWindow : Window
    {
    }

    public class BaseNavBarControl : NavBarControl
    {
    }

    /// <summary>
    /// 主界面控件：左右两个控件并排，加载后调用一次SetControls
    /// </summary>
    public abstract class MainControl : BaseUserControl
    {
        protected MainControl()
        {
            Loaded += OnLoaded;
        }

        protected abstract void SetControls();

        protected void AddControls(UIElement left, UIElement right)
        {
            Content = new DockPanel { Children = { left, right } };
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first keeps SetControls to a single call, even if the control is
            // removed from the tree and loaded again.
            Loaded -= OnLoaded;
            SetControls();
        }
    }
}
