/*
 * Builds the plan management screen from a left and a right panel, adds both, and gives the left
 * panel a reference to the right one. It then reads the logged-in user's operation codes and, for
 * each code present, calls InitOperation on the relevant panels and subscribes the matching
 * left-panel handlers. The three navigation-group clicks are wired for every user.
 */
namespace JALLATIX.CU.PlanManagement.UI
{
    using JALLATIX.CU.Common.UI;
    using JALLATIX.CU.Common.Utils;
    using JALLATIX.CU.Common.ViewModel;
    using JALLATIX.CU.Entity.DTO;
    using JALLATIX.CU.Entity.Enums.User;
    using JALLATIX.EIVS.CoreService;

    /// <summary>
    /// Interaction logic for CtrlPlanManagementMain.xaml
    /// </summary>
    public partial class CtrlPlanManagementMain : MainControl
    {
        /// <summary>
        /// Both panels are created once per instance and stay fixed; SetControls adds them and
        /// links all their events.
        /// </summary>
        private readonly CtrlPlanManagementLeft planLeft = new CtrlPlanManagementLeft();
        private readonly CtrlPlanManagementRight planRight = new CtrlPlanManagementRight();

        /// <summary>
        /// Initializes a new instance of the <see cref="CtrlPlanManagementMain"/> class.
        /// </summary>
        public CtrlPlanManagementMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the controls.
        /// </summary>
        protected override void SetControls()
        {
            AddControls(planLeft, planRight);
            // The left panel holds this reference to the right panel.
            planLeft.PlanRight = planRight;

            // When no operation codes are loaded, none of the permission-based setup runs and only
            // the navigation clicks below are wired.
            if (null != SingletonObj.LoginUserOperationCode)
            {
                //控制权限
                var operationCodes = SingletonObj.LoginUserOperationCode;
                if (operationCodes.Contains(RoleOperationCode.OR_MANAGER_ALARM))
                {
                    LogService.Info(string.Format("[CtrlPlanManagementMain:SetControls]RoleOperationCode.OR_MANAGER_ALARM"));
                    this.planLeft.InitOperation(RoleOperationCode.OR_MANAGER_ALARM);
                    // GetChild can return null, so the focus handler is attached only when an
                    // alarm-area tree exists inside the grid.
                    var ctrlAlarmAreaTree = planLeft.gridAlarmArea.GetChild<CtrlAlarmAreaTree>();
                    if (null != ctrlAlarmAreaTree)
                    {
                        ctrlAlarmAreaTree.FocusRowChanged += planLeft.alarmArea_FocusRowChanged;
                    }
                }

                if (operationCodes.Contains(RoleOperationCode.OR_REALPLAY))
                {
                    LogService.Info(string.Format("[CtrlPlanManagementMain:SetControls]RoleOperationCode.OR_REALPLAY"));
                    this.planLeft.InitOperation(RoleOperationCode.OR_REALPLAY);
                    this.planLeft.sequenceList.View.FocusedRowChanged += planLeft.sequenceList_FocusRowChanged;
                }

                // Record and PTZ share this flag, so the camera-tree handlers are subscribed only
                // once. For example, a user with both codes still gets one subscription per event,
                // while each panel receives two InitOperation calls.
                bool isCameraTreeCanChange = false;
                if (operationCodes.Contains(RoleOperationCode.OR_MANAGER_RECORD))
                {
                    LogService.Info(string.Format("[CtrlPlanManagementMain:SetControls]RoleOperationCode.OR_MANAGER_RECORD"));
                    this.planLeft.InitOperation(RoleOperationCode.OR_MANAGER_RECORD);
                    this.planRight.InitOperation(RoleOperationCode.OR_MANAGER_RECORD);
                    isCameraTreeCanChange = true;
                }

                if (operationCodes.Contains(RoleOperationCode.OR_PTZ))
                {
                    LogService.Info(string.Format("[CtrlPlanManagementMain:SetControls]RoleOperationCode.OR_PTZ"));
                    this.planLeft.InitOperation(RoleOperationCode.OR_PTZ);
                    this.planRight.InitOperation(RoleOperationCode.OR_PTZ);
                    isCameraTreeCanChange = true;
                }

                if (isCameraTreeCanChange)
                {
                    this.planLeft.CameraTree.ViewModel.Tree.SelectedSingleItemChanged += planLeft.deviceTreeView_SelectedSingleChanged;
                    this.planRight.SelectedCameraCanChange += planLeft.SelectedCameraCanChange;
                }
            }

	        // This sits outside the permission check, so it always runs, and all three navigation
	        // groups share one right-panel click handler.
	        planLeft.navCameraGroup.Click += planRight.navGroup_Click;
            planLeft.navResourceGroup.Click += planRight.navGroup_Click;
            planLeft.navAlarmAreaGroup.Click += planRight.navGroup_Click;
        }

    }
}
