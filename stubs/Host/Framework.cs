// Stand-in for JALLATIX.EIVS.Framework of the client shell: the desktop that shows a view in the main window.
using System;
using System.Windows;
using JALLATIX.EIVS.CoreService.Extensions;
using JALLATIX.EIVS.Framework.Gui.Interface;

namespace JALLATIX.EIVS.Framework
{
    /// <summary>
    /// 桌面：在主窗口中显示视图
    /// </summary>
    public class Desktop
    {
        public void ShowView(ViewContentBase view)
        {
            Application.Current.MainWindow.Title = view.TitleText.FindResource();
            Application.Current.MainWindow.Content = view.Control;
        }
    }

    public static class DesktopHelper
    {
        public static readonly Desktop Desktop = new Desktop();
    }
}

namespace JALLATIX.EIVS.Framework.Gui.Interface
{
    /// <summary>
    /// 视图内容基类
    /// </summary>
    public abstract class ViewContentBase : IDisposable
    {
        public string ViewName { get; set; }

        public string TitleText { get; set; }

        public abstract object Control { get; }

        public virtual void Dispose()
        {
        }
    }
}
