/*
 * Dialog for adding or editing a camera plan. Choosing a plan type in cbbPlanType hides the
 * previous type's editor and shows the editor for the new type. Editors come from the XAML or are
 * created on first use and registered under the plan type's name, so later FindName calls reach
 * the same instance. When the user clicks OK, the visible editor's view model builds the
 * appointments. They are exposed through AptList with DialogResult set to true. The caller reads
 * AptList after the dialog closes, and it stays null when the dialog is cancelled.
 */
namespace JALLATIX.CU.PlanManagement.UI
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.XtraScheduler;
    using JALLATIX.CU.Common.UI;
    using JALLATIX.CU.Common.ViewModel;
    using JALLATIX.CU.Entity.Enums;
    using JALLATIX.CU.PlanManagement.ViewModel;
    using JALLATIX.EIVS.CoreService.Extensions;

    /// <summary>
    /// Interaction logic for WinCameraPlan.xaml
    /// </summary>
    public partial class WinCameraPlan : BaseWindow
    {
        /// <summary>
        /// 对话框Dictionary，Key：PlanType，Value：对话框高
        /// </summary>
        private readonly Dictionary<PlanType, int> DicWinHeight = new Dictionary<PlanType, int>
                                                                      {
                                                                          { PlanType.Close, 300 },
                                                                          { PlanType.Alarm, 460 },
                                                                          { PlanType.RealTimeAlarm, 460 },
                                                                          { PlanType.BackupPatrol, 850 },
                                                                          { PlanType.BackupAlarm, 850 },
                                                                          { PlanType.Capture, 460 },
                                                                          { PlanType.LineCrossSet, 500 },
                                                                          { PlanType.GuardCruise, 450 },
                                                                          { PlanType.OtherCruise, 450 }
                                                                      };

        /// <summary>
        /// Initializes a new instance of the <see cref="WinCameraPlan"/> class.
        /// </summary>
        public WinCameraPlan()
        {
            InitializeComponent();
            // Moves keyboard focus to the plan type combo box.
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WinCameraPlan"/> class.
        /// </summary>
        /// <param name="selectedCamera">The selected camera.</param>
        public WinCameraPlan(bool isAddNewPlan, PlanCameraTreeItemViewModel selectedCamera, List<PlanType> planTypes, PlanType editPlanType, string subGroup)
            : this()
        {
            SelectedCamera = selectedCamera;
            SubGroup = subGroup;
            // The localized "ModifyPlan" text and the camera name are joined with " -- ".
            Title = string.Format("{0} -- {1}", "ModifyPlan".FindResource(), selectedCamera.CameraName);
            DataContext = new CameraPlanViewModel(isAddNewPlan, planTypes, editPlanType);
            // Set only by this constructor, so a window made with the parameterless constructor
            // keeps false.
            IsPlanNormal = true;
        }

        /// <summary>
        /// Filled only when OK produces a non-null list; otherwise stays null.
        /// </summary>
        public List<Appointment> AptList = null;

        public bool IsPlanNormal = false;

        /// <summary>
        /// Holds the name of the editor shown last, so the next selection change can collapse it.
        /// It starts as the Close type's name.
        /// </summary>
        private string PreviousPlan = PlanType.Close.ToString();

        /// <summary>
        /// Gets the planView model.
        /// </summary>
        /// <value>The planView model.</value>
        public CameraPlanViewModel ViewModel
        {
            get { return DataContext as CameraPlanViewModel; }
        }

        /// <summary>
        /// Gets or sets the selected camera.
        /// </summary>
        /// <value>The selected camera.</value>
        private PlanCameraTreeItemViewModel SelectedCamera { get; set; }

        /// <summary>
        /// Gets or sets the sub group.
        /// </summary>
        /// <value>The sub group.</value>
        private string SubGroup { get; set; }

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // A null result leaves the dialog open with DialogResult unset.
            var result = CreateCameraPlan();
            if (result != null)
            {
                AptList = result;
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// 创建Camera计划
        /// </summary>
        private List<Appointment> CreateCameraPlan()
        {
            // Stays null for plan types without a case below, or when no editor is registered
            // under the type's name.
            List<Appointment> resultAptList = null;

            // SelectedValue must be a boxed PlanType, otherwise the unboxing cast throws.
            var planType = (PlanType)cbbPlanType.SelectedValue;
            // Editors are found by the plan type's name, matching the names registered in
            // cbbPlanType_SelectionChanged or set in the XAML.
            var ctrl = (UserControl)FindName(planType.ToString());
            if (ctrl != null)
            {
                switch (planType)
                {
                    case PlanType.Alarm:
                    case PlanType.RealTimeAlarm:
                        // Alarm and RealTimeAlarm share the record plan editor. The type's
                        // resource value is passed to its view model's CreatePlan.
                        resultAptList = ((CtrlEditRecordPlan)ctrl).ViewModel.CreatePlan(planType.FindResource(true));
                        break;

                    case PlanType.BackupPatrol:
                    case PlanType.BackupAlarm:
                        resultAptList = ((CtrlEditBackupPlan)ctrl).ViewModel.CreatePlan(planType.FindResource(true));
                        break;

                    case PlanType.Capture:
                        resultAptList = ((CtrlEditCapturePlan)ctrl).ViewModel.CreatePlan(planType.FindResource(true));
                        break;

                    case PlanType.GuardCruise:
                    case PlanType.OtherCruise:
                        resultAptList = ((CtrlEditCruisePlan)ctrl).ViewModel.CreatePlan(planType.FindResource(true));
                        break;
                }
            }

            return resultAptList;
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Called from the parameterless constructor right after InitializeComponent.
        /// </summary>
        private void Init()
        {
            cbbPlanType.Focus();
        }

        /// <summary>
        /// 计划类型下拉框选择事件：动态加载不同的资源树视图
        /// </summary>
        private void cbbPlanType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // FindName returns null when no editor has that name, for example on the first
            // selection, and then nothing is hidden.
            var prePlanControl = (UserControl)FindName(PreviousPlan);
            if (prePlanControl != null)
            {
                prePlanControl.Visibility = Visibility.Collapsed;
            }

            var planType = (PlanType)cbbPlanType.SelectedValue;
            // Reuses an editor already in the name scope. This keeps the editor's state when the
            // user switches between types and back.
            var curPlanControl = (UserControl)FindName(planType.ToString());
            if (curPlanControl != null)
            {
                curPlanControl.Visibility = Visibility.Visible;
            }
            else
            {
                // DynamicCreatePlanControl returns null for types it has no case for; then nothing
                // is added or registered, and the panel stays empty.
                curPlanControl = DynamicCreatePlanControl(planType);
                if (curPlanControl != null)
                {
                    // Registering the name is what lets later FindName calls, here and in
                    // CreateCameraPlan, find this editor.
                    RegisterName(planType.ToString(), curPlanControl);
                    gridPlanControl.Children.Add(curPlanControl);
                }
            }

            PreviousPlan = planType.ToString();
            // For example, choosing BackupAlarm sets Height to 850 and Width to 980. Choosing
            // LineCrossSet sets Height to 500 and Width to 1104.
            Height = DicWinHeight[planType];
            Width = planType == PlanType.LineCrossSet ? 1104 : 980;
        }

        /// <summary>
        /// 动态加载计划控件
        /// </summary>
        /// <param name="planType">计划类型</param>
        /// <returns>计划控件</returns>
        private UserControl DynamicCreatePlanControl(PlanType planType)
        {
            // Built from the selected camera, so SelectedCamera must be set before the first
            // selection that reaches one of these cases.
            StorageType storageType;
            UserControl ctrl;

            switch (planType)
            {
                case PlanType.Alarm:
                case PlanType.RealTimeAlarm:
                    // Alarm maps to ManualAlarmingRecorded and RealTimeAlarm maps to
                    // RealTimeAlarmingRecorded.
                    storageType = planType == PlanType.Alarm ? StorageType.ManualAlarmingRecorded : StorageType.RealTimeAlarmingRecorded;
                    ctrl = new CtrlEditRecordPlan(SelectedCamera.CameraCode, storageType);
                    break;

                case PlanType.BackupPatrol:
                case PlanType.BackupAlarm:
                    // BackupPatrol maps to ManualAlarmingRecorded and BackupAlarm maps to
                    // RealTimeAlarmingRecorded. The camera's stream list is also passed to the
                    // editor.
                    storageType = planType == PlanType.BackupPatrol
                                      ? StorageType.ManualAlarmingRecorded
                                      : StorageType.RealTimeAlarmingRecorded;
                    ctrl = new CtrlEditBackupPlan(SelectedCamera.CameraCode, storageType, SelectedCamera.StreamList);
                    break;

                case PlanType.GuardCruise:
                case PlanType.OtherCruise:
                    // Cruise editors take the plan type itself instead of a storage type.
                    ctrl = new CtrlEditCruisePlan(SelectedCamera.CameraCode, planType);
                    break;

                default:
                    // Close, Capture, LineCrossSet and any other type get no created editor here.
                    ctrl = null;
                    break;
            }

            return ctrl;
        }
   }
}
