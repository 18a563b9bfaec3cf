/*
 * View container for the plan management screen. The constructor first merges the
 * "CUPlanManagement" add-in resources, then builds the CtrlPlanManagementMain control, which the
 * desktop reads through Control.
 */
namespace JALLATIX.CU.PlanManagement
{
    using JALLATIX.CU.PlanManagement.UI;
    using JALLATIX.EIVS.Framework.Gui.Interface;
    using JALLATIX.EIVS.CoreService.Services;

    public class PlanManagementViewContent : ViewContentBase
    {
        private object ctrl;

        public PlanManagementViewContent()
        {
            // Runs before the control is created, so the control is built after these resources
            // have been merged.
            ResourcesService.MergeLanguageByAddInNames("CUPlanManagement", false);
            ctrl = new CtrlPlanManagementMain();
            base.ViewName = "PlanManagementViewContent";
            base.TitleText = "PlanManagement";
        }

        /// <summary>
        /// Gets the control.
        /// </summary>
        /// <value>The control.</value>
        public override object Control
        {
            get
            {
                return ctrl;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public override void Dispose()
        {
            // Dispose only drops the reference, so Control returns null afterwards.
            ctrl = null;
        }
    }
}
