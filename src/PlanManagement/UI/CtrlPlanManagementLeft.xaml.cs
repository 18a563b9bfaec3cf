/*
 * Left navigation pane of the plan management screen. InitOperation shows one navigation group
 * depending on the role and loads what that group needs. Selections in the camera tree, alarm area
 * grid or sequence list are forwarded to the right-hand pane PlanRight, with a loading adorner
 * shown on it. PlanRight must be assigned before any of these events fire, since every handler
 * uses it without a null check.
 */
namespace JALLATIX.CU.PlanManagement.UI
{
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.NavBar;
    using JALLATIX.CU.CommonBusiness.Plan;
    using JALLATIX.CU.Common.UI;
    using JALLATIX.CU.Common.ViewModel;
    using JALLATIX.CU.Common.ViewModel.Plan;
    using JALLATIX.CU.Common.Utils;
    using JALLATIX.CU.Entity.Enums.User;
    using JALLATIX.CU.Entity.FaultArea;
    using JALLATIX.CU.Entity.Plan;
    using JALLATIX.EIVS.Framework;
    using JALLATIX.CU.Entity.DTO;
    using JALLATIX.EIVS.CoreService.Extensions;
    using DevExpress.XtraScheduler;
    using JALLATIX.EIVS.CoreService;
    using System.Windows.Controls;
    using JALLATIX.CU.Entity.Enums;

    /// <summary>
    /// Interaction logic for CtrlPlanManagementLeft.xaml
    /// </summary>
    public partial class CtrlPlanManagementLeft : BaseUserControl
    {
        /// <summary>
        /// Receives the forwarded selections and carries the loading adorner.
        /// </summary>
        public CtrlPlanManagementRight PlanRight;
        /// <summary>
        /// Initializes a new instance of the <see cref="CtrlPlanManagementLeft"/> class.
        /// </summary>
        public CtrlPlanManagementLeft()
        {
            InitializeComponent();
            // The camera tree is used for single selection here, so its check boxes are hidden.
            this.CameraTree.ViewModel.ShowCheckBox = false;
        }

        readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();

        /// <summary>
        /// A role without a case leaves every group's visibility as the XAML sets it.
        /// </summary>
        public void InitOperation(RoleOperationCode role)
        {
            switch (role)
            {
                case RoleOperationCode.OR_MANAGER_RECORD:
                case RoleOperationCode.OR_PTZ:
                    this.navCameraGroup.IsVisible = true;
                    break;
                case RoleOperationCode.OR_REALPLAY:
                    this.navResourceGroup.IsVisible = true;
                    var listViewModel = new SequenceListBaseViewModel();
                    // The view model is set as DataContext before LoadData, so the list is bound
                    // when the data arrives.
                    sequenceList.DataContext = listViewModel;
                    listViewModel.LoadData();
                    break;
                case RoleOperationCode.OR_MANAGER_ALARM:
                    this.navAlarmAreaGroup.IsVisible = true;
                    // A new tree is added on each call with this role, so calling it twice adds
                    // two trees.
                    var ctrlAlarmAreaTree = new CtrlAlarmAreaTree();
                    gridAlarmArea.Children.Add(ctrlAlarmAreaTree);
                    break;
            }
        }

        /// <summary>
        /// Passing false disables the whole navigation bar so the camera cannot change. Passing
        /// true re-enables it and removes the adorner shown in
        /// deviceTreeView_SelectedSingleChanged.
        /// </summary>
        public void SelectedCameraCanChange(bool canChange)
        {
            this.navBarControl.IsEnabled = canChange;
            if (canChange)
                LoadingUtils.ShowLoadingAdornerManual(PlanRight, false);
        }

        //摄像头获取选择，通知右边，查询数据库
        public void deviceTreeView_SelectedSingleChanged(object o, SelectionChangeEventArgs<TreeItemBase> e)
        {
            // A cleared selection is ignored and nothing is forwarded.
            if (e.NewItem == null) return;
            var cameraNode = e.NewItem as PlanCameraTreeItemViewModel;
            if (cameraNode != null)
                LoadingUtils.ShowLoadingAdornerManual(PlanRight, true);
            PlanRight.deviceTreeView_SelectedSingleChanged(cameraNode);
        }

        public void alarmArea_FocusRowChanged(object o, FocusedRowChangedEventArgs e)
        {
            // Unlike camera selection, the adorner is handled by ShowLoadingAdornerAuto around the
            // forwarded call. The row is passed as null when it is not an AlarmAreaItemViewModel.
            LoadingUtils.ShowLoadingAdornerAuto(PlanRight, () => PlanRight.alarmArea_FocusRowChanged(e.NewRow as AlarmAreaItemViewModel));
        }

        public void sequenceList_FocusRowChanged(object o, FocusedRowChangedEventArgs e)
        {
            // Same pattern as the alarm area handler. Rows that are not SequenceItemViewModel are
            // forwarded as null.
            LoadingUtils.ShowLoadingAdornerAuto(PlanRight, () => PlanRight.sequenceList_FocusRowChanged(e.NewRow as SequenceItemViewModel));
        }
    }
}
