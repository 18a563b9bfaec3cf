/*
 * Command that opens plan management: each Run builds a new PlanManagementViewContent and hands it
 * to the desktop's ShowView, so every invocation shows a fresh instance.
 */
namespace JALLATIX.CU.PlanManagement
{
    using JALLATIX.CU.PlanManagement.UI;
    using ICSharpCode.Core;
    using JALLATIX.EIVS.Framework;
    using JALLATIX.CU.Entity.Enums;

    /// <summary>
    /// 计划管理命令类
    /// </summary>
    public class CommandWrapper : AbstractCommand
    {
        /// <summary>
        /// 计划管理命令方法
        /// </summary>
        public override void Run()
        {
            DesktopHelper.Desktop.ShowView(new PlanManagementViewContent());
        }
    }
}
