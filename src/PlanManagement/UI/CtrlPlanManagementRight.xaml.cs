/*
 * Shows and edits schedule plans in the scheduler control for one of three kinds of selection: a
 * camera, an alarm area or a camera-switch sequence. Each selection handler stores the chosen
 * item, clears the scheduler and calls a Show method. The Show method sets three flags that mark
 * the active group, and those flags route the scheduler's new, edit and delete events to the
 * matching view model. Camera plans load one plan type per background task, and a counter under a
 * static lock waits for every task before the appointments are added on the UI thread.
 * InitOperation must run after construction to fill the plan types, because camera plans are
 * requested only for those types.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using JALLATIX.CU.Common.UI;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.CU.Entity.Enums.User;
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.PlanManagement.ViewModel;
using JALLATIX.EIVS.CoreService;
using JALLATIX.EIVS.CoreService.Exceptions;
using JALLATIX.CU.CommonBusiness.Device;
using System.Threading.Tasks;
using JALLATIX.CU.Common.Utils;

namespace JALLATIX.CU.PlanManagement.UI
{
    public partial class CtrlPlanManagementRight : BaseUserControl
    {
        /// <summary>
        /// Loads, edits and deletes alarm area plans; one instance serves every alarm area
        /// selection in this control.
        /// </summary>
        private readonly AlarmAreaViewModel AlarmAreaViewModel = new AlarmAreaViewModel();
        /// <summary>
        /// Serves sequence plans, both the local switch plans and the TV wall plans, for the
        /// selected sequence.
        /// </summary>
        private readonly SequencePlanScheduleViewModel CameraSwitchPlanViewModel = new SequencePlanScheduleViewModel();
        /// <summary>
        /// Exactly one of these three flags is set true by each Show method; the new, edit and
        /// delete handlers check them in camera, alarm area, switch order to decide which branch
        /// runs.
        /// </summary>
        private bool IsAlarmAreaGroupExpanded;
        private bool IsCameraGroupExpanded;
        private bool IsSwitchGroupExpanded;
        /// <summary>
        /// Filled by InitOperation according to the role; while it is empty a selected camera
        /// requests no plans and the display shows nothing.
        /// </summary>
        private List<PlanType> PlanTypeList;
        /// <summary>
        /// The last selection of each group is kept so that clicking a navigation group can show
        /// its item again.
        /// </summary>
        private AlarmAreaItemViewModel SelectedAlarmArea;
        private PlanCameraTreeItemViewModel SelectedCamera;
        private SequenceItemViewModel SelectedCameraSwitch;

        /// <summary>
        /// 完成请求回调事件
        /// </summary>
        private event Action GetCameraPlanTaskComplete;

        /// <summary>
        /// Used only by GetMainDeviceInfo to look up device details.
        /// </summary>
        private DeviceManageBusiness mainDevBusiness;
        /// <summary>
        /// Static, so all instances share it; it guards the CompleteNum increment and comparison in
        /// OnGetCameraPlanTaskComplete.
        /// </summary>
        private static object PlanTaskLock = new object();


        /// <summary>
        /// 当前选中的摄像头是否可以切换
        /// </summary>
        public event Action<bool> SelectedCameraCanChange;

        /// <summary>
        /// Returns the device detail, or null when the lookup throws IVSException, after logging
        /// it; other exception types are not caught here.
        /// </summary>
        private DeviceEntity GetMainDeviceInfo(string devCode, string domainCode)
        {
            try
            {
                return mainDevBusiness.GetMainDeviceDetail(devCode, domainCode);
            }
            catch (IVSException ex)
            {
                LogService.Error("Get main device detail info error:", ex);
                return null;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // A fresh view model is created here, so any ViewModel set from outside before Init
            // runs would be replaced.
            ViewModel = new PlanManagementViewModel();


            // The scheduler menu stays disabled until a camera, alarm area or sequence is
            // selected.
            ctrlSheduler.IsMenuEnabled = false;
            ctrlSheduler.OnNewPlanClick += ctrlSheduler_OnNewPlan_Click;
            ctrlSheduler.OnEditAppointmentOpen += ctrlSheduler_OnEditAppointment_Open;
            PlanTypeList = new List<PlanType>();

            // The camera group is the active group at start, so new-plan requests go to the camera
            // branch first.
            IsCameraGroupExpanded = true;
            IsSwitchGroupExpanded = false;
            IsAlarmAreaGroupExpanded = false;

            // Background plan tasks raise this event, which reaches OnGetCameraPlanTaskComplete on
            // the task's thread.
            GetCameraPlanTaskComplete += OnGetCameraPlanTaskComplete;
        }


        public CtrlPlanManagementRight()
        {
            // The device business object is created before Init, which can start work that reaches
            // GetMainDeviceInfo.
            mainDevBusiness = new DeviceManageBusiness();

            InitializeComponent();
            Init();
        }

        public PlanManagementViewModel ViewModel { get; set; }

        /// <summary>
        /// Adds to PlanTypeList without clearing it, so calls for several roles combine their types
        /// and a repeated role adds its types again.
        /// </summary>
        public void InitOperation(RoleOperationCode role)
        {
            switch (role)
            {
                // Both record types are added here; the Envs type is later kept or dropped per
                // camera in ShowAllCameraPlan.
                case RoleOperationCode.VideoControl:
                    PlanTypeList.Add(PlanType.CameraRecordPlanTypePlatform);
                    PlanTypeList.Add(PlanType.CameraRecordPlanTypeEnvs);
                    break;

                case RoleOperationCode.SnapControl:
                    PlanTypeList.Add(PlanType.CameraRecordPlanTypeSnapPlatform);
                    PlanTypeList.Add(PlanType.CameraRecordPlanTypeSnapEnvs);
                    break;

                // Patrol plans are kept later only for dome camera types.
                case RoleOperationCode.PatrolControl:
                    PlanTypeList.Add(PlanType.CameraPatrolPlan);
                    break;
            }
        }


        /// <summary>
        /// 切换视图事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void navGroup_Click(object sender, EventArgs e)
        {
            // The group's Name chooses the view; a group with any other name does nothing.
            switch (((NavBarGroup)sender).Name)
            {
                case "navCameraGroup":
                    // The view reloads only when this group was not already active, so clicking
                    // the current group again keeps the scheduler as it is.
                    if (!IsCameraGroupExpanded)
                    {
                        ctrlSheduler.ClearAppointments();
                        ShowAllCameraPlan(SelectedCamera);
                    }

                    break;
                case "navResourceGroup":
                    if (!IsSwitchGroupExpanded)
                    {
                        ctrlSheduler.ClearAppointments();
                        // Switch and alarm area plans load inside an automatic loading adorner,
                        // while the camera view handles its adorner itself.
                        LoadingUtils.ShowLoadingAdornerAuto(this, () => ShowCameraSwitchPlan(SelectedCameraSwitch));
                    }

                    break;
                case "navAlarmAreaGroup":
                    if (!IsAlarmAreaGroupExpanded)
                    {
                        ctrlSheduler.ClearAppointments();
                        LoadingUtils.ShowLoadingAdornerAuto(this, () => ShowAlarmAreaPlan(SelectedAlarmArea));
                    }

                    break;
            }
        }


        /// <summary>
        /// 摄像头树控件，选中当前摄像头事件
        /// </summary>
        /// <param name="itemViewModel"></param>
        public void deviceTreeView_SelectedSingleChanged(PlanCameraTreeItemViewModel itemViewModel)
        {
            // The view model's camera plan type list is cleared as well, so types registered for
            // the previous camera do not carry over.
            ctrlSheduler.ClearAppointments();
            ViewModel.ClearCameraPlanTypeList();
            SelectedCamera = itemViewModel;
            ShowAllCameraPlan(SelectedCamera);
        }


        /// <summary>/// 显示摄像头所有计划/// </summary>
        /// <param name="selectedCamera">当前选中的摄像机/// </param>
        private void ShowAllCameraPlan(PlanCameraTreeItemViewModel selectedCamera)
        {
            // The camera group is marked active even when no camera is selected, so edit events
            // still route to the camera branch and find no selection.
            IsCameraGroupExpanded = true;
            IsSwitchGroupExpanded = false;
            IsAlarmAreaGroupExpanded = false;

            // With no camera the menu is disabled and the scheduler is left empty.
            if (null == selectedCamera)
            {
                ctrlSheduler.IsMenuEnabled = false;
                return;
            }

            ctrlSheduler.IsMenuEnabled = true;
            // Removing the handler before adding it keeps a single subscription however many times
            // a camera is shown; camera views use the record-plan delete event, the other groups
            // use the general one.
            ctrlSheduler.OnRecordPlanAppointmentDelete -= ctrlSheduler_OnDeletePlan_Click;
            ctrlSheduler.OnRecordPlanAppointmentDelete += ctrlSheduler_OnDeletePlan_Click;
            string cameraCode = selectedCamera.CameraCode;
            LogService.Info(string.Format("[CtrlPlanManagementRight:ShowAllCameraPlan]Show camera plan ==================== Begin [{0}].", cameraCode));
            // The loading adorner is shown and camera changes are blocked until
            // DisplayAllCameraPlan raises SelectedCameraCanChange with true.
            LoadingUtils.ShowLoadingAdornerManual(this, true);

            if (null != SelectedCameraCanChange)
            {
                SelectedCameraCanChange.Invoke(false);
            }
            // Appointments from earlier queries are dropped before the new tasks fill the view
            // model.
            ViewModel.ClearPlanApts();
            var planList = new List<PlanType>();

            // Each plan type that passes the filters below is counted in TaskNum, registered in
            // the view model and queued in planList.
            foreach (var pType in PlanTypeList)
            {
                // 为了兼容之前的版本前端判断录像计划是否支持Pu录像计划的类型，要与后台保持一致
                LogService.Info(string.Format("[CtrlPlanManagementRight:ShowAllCameraPlan]PlanType=[{0}]!", pType));
                // For the Envs record type, the camera's own template decides first; the parent
                // device is consulted only when that check fails.
                if (PlanType.CameraRecordPlanTypeEnvs == pType)
                {
                    //EasyGB:查询所属设备的父设备
                    bool isCanNotPutPlan = false;
                    // A camera with no model type is checked against the "eNVR-IPC" template.
                    string dev = string.IsNullOrEmpty(selectedCamera.Entity.DevModelType) ? "eNVR-IPC" : selectedCamera.Entity.DevModelType;
                    var deviceTemplateBusiness = new DeviceTemplateBusiness();
                    DeviceDetail dd = deviceTemplateBusiness.GetMainDevice(dev);
                    // The type is kept at once when a template exists, its PU record capability is
                    // not Irrelevant and the camera is online. Otherwise it is kept only if the
                    // parent template marks the capability Disable; for example, an offline camera
                    // whose parent template says Disable keeps the type, while a missing parent
                    // drops it.
                    if (null == dd || DeviceAblitiesType.Irrelevant == dd.DeviceAblities.IsSupportPuRecordPlan || !selectedCamera.IsOnline)
                    {
                        // Device codes are formed as code#domain for both the camera and its
                        // parent.
                        DeviceEntity currentDevice = GetMainDeviceInfo(string.Format("{0}#{1}", selectedCamera.Entity.DevCode, selectedCamera.Entity.DomainCode), selectedCamera.Entity.DomainCode);
                        if (currentDevice != null && !string.IsNullOrEmpty(currentDevice.ParentCode))
                        {
                            DeviceEntity parentDevice = GetMainDeviceInfo(string.Format("{0}#{1}", currentDevice.ParentCode, selectedCamera.Entity.DomainCode), selectedCamera.Entity.DomainCode);
                            if (parentDevice != null && !string.IsNullOrEmpty(parentDevice.DevModelType))
                            {
                                // The parent template is looked up by both model type and protocol
                                // type through the shared Instance.
                                DeviceDetail parentInfo = DeviceTemplateBusiness.Instance.GetMainDevice(parentDevice.DevModelType, parentDevice.DevProtocolType);
                                if (parentInfo != null && parentInfo.DeviceAblities != null && DeviceAblitiesType.Disable == parentInfo.DeviceAblities.IsSupportPuRecordPlan)
                                {
                                    isCanNotPutPlan = true;
                                }
                            }
                        }
                        if (!isCanNotPutPlan)
                        {
                            LogService.Info(string.Format("[CtrlPlanManagementRight:ShowAllCameraPlan]The type[{0}] doesn't support pu plan or the camera is offline!", selectedCamera.Entity.DevModelType));
                            continue;//如果当前摄像机的类型不支持PU录像计划，或者摄像机不在线
                        }
                    }
                }
                // Patrol plans need PTZ, so only dome and domexynt cameras keep this type.
                if (PlanType.CameraPatrolPlan == pType)
                {
                    if (selectedCamera.CameraType != CameraType.dome && selectedCamera.CameraType != CameraType.domexynt)
                    {
                        LogService.Info(string.Format("[CtrlPlanManagementRight:ShowAllCameraPlan]The CameraType[{0}] doesn't support ptz!", selectedCamera.CameraType));
                        continue;
                    }
                }
                // TaskNum is raised for every type before any task starts, so no completion can
                // reach the total early.
                TaskNum++;
                ViewModel.InsertCameraPlanType(pType);
                planList.Add(pType);
            }

            
            // With no remaining types the completion handler is called directly: CompleteNum
            // becomes 1, TaskNum is 0, and the display still runs to unlock selection and reset
            // both counters.
            if (planList.Count > 0)
            {
                foreach (var pType in planList)
                {
                    // One task per plan type; each lambda gets its own pType because foreach
                    // declares a new variable for each iteration.
                    new Task(() => GetCameraPlanTaskProcess(cameraCode, pType)).Start();
                }
            }
            else
            {
                OnGetCameraPlanTaskComplete();
            }
        }

        /// <summary>
        /// Runs on a worker thread; ShowCameraPlan loads the plan into the view model, and its
        /// return value is ignored because DisplayAllCameraPlan reads it back with GetPlanApts.
        /// </summary>
        private void GetCameraPlanTaskProcess(string cameraCode, PlanType planType)
        {
            ViewModel.ShowCameraPlan(cameraCode, planType);

            if (null != GetCameraPlanTaskComplete)
            {
                GetCameraPlanTaskComplete();
            }
        }

        /// <summary>
        /// TaskNum is set on the UI thread before the tasks start, CompleteNum rises under the
        /// lock, and DisplayAllCameraPlan sets both back to zero.
        /// </summary>
        private int TaskNum;
        private int CompleteNum;

        /// <summary>
        /// Only the last completion goes on: with three plan types, TaskNum is 3, the first two
        /// calls leave CompleteNum at 1 and 2 and return, and the third reaches 3 and schedules the
        /// display.
        /// </summary>
        private void OnGetCameraPlanTaskComplete()
        {
            lock (PlanTaskLock)
            {
                CompleteNum++;

                if (CompleteNum < TaskNum)
                {
                    return;
                }
                LogService.Info(string.Format("[CtrlPlanManagementRight:OnGetCameraPlanTaskComplete]Show camera plan ==================== Gotten data."));

                // Dispatcher.Invoke waits for the UI thread, so it runs on a new task. The lock
                // can then be released at once, and a direct call from the UI thread does not draw
                // the scheduler inside ShowAllCameraPlan.
                new Task(() => Application.Current.Dispatcher.Invoke(DisplayAllCameraPlan)).Start();
            }
        }

        /// <summary>
        /// Runs on the UI thread and walks the whole PlanTypeList, including types filtered out for
        /// this camera; only non-empty appointment lists are added.
        /// </summary>
        private void DisplayAllCameraPlan()
        {
            foreach (PlanType pType in PlanTypeList)
            {
                List<Appointment> apts = ViewModel.GetPlanApts(pType);
                // The group name is the enum's integer value as text; the edit and delete handlers
                // parse it back with ConvertHelper.ToInt.
                string type = ((int)pType).ToString();
                if (null != apts && 0 != apts.Count)
                {
                    ctrlSheduler.AddAppointments(apts, type, pType);
                }
            }

            // Selecting another camera is allowed again only after every plan type has been drawn.
            if (null != SelectedCameraCanChange)
            {
                SelectedCameraCanChange.Invoke(true);
            }
            //重置任务数目
            TaskNum = 0;
            // The counters go back to zero so the next camera starts a new count.
            CompleteNum = 0;

            LogService.Info(string.Format("[CtrlPlanManagementRight:DisplayAllCameraPlan]Show camera plan ==================== End."));
        }
        #region 报警区域计划

        /// <summary>
        /// 报警区域Grid，行选择改变事件
        /// </summary>
        /// <param name="itemViewModel"></param>
        public void alarmArea_FocusRowChanged(AlarmAreaItemViewModel itemViewModel)
        {
            // The stored selection is what ShowAlarmAreaPlan and the new, edit and delete handlers
            // use afterwards.
            ctrlSheduler.ClearAppointments();
            SelectedAlarmArea = itemViewModel;
            ShowAlarmAreaPlan(SelectedAlarmArea);
        }

        /// <summary>
        /// Loads synchronously on the calling thread; the appointments are grouped under the alarm
        /// area ID with PlanType.Unknown.
        /// </summary>
        private void ShowAlarmAreaPlan(AlarmAreaItemViewModel selectedAlarmArea)
        {
            IsCameraGroupExpanded = false;
            IsSwitchGroupExpanded = false;
            IsAlarmAreaGroupExpanded = true;

            if (null == selectedAlarmArea)
            {
                ctrlSheduler.IsMenuEnabled = false;
                return;
            }

            ctrlSheduler.IsMenuEnabled = true;
            ctrlSheduler.OnAppointmentDelete -= ctrlSheduler_OnDeletePlan_Click;
            ctrlSheduler.OnAppointmentDelete += ctrlSheduler_OnDeletePlan_Click;
            string domainCode = selectedAlarmArea.Entity.Domain.DomainCode;
            string alarmAreaCode = selectedAlarmArea.Entity.AlarmAreaID;
            string alarmAreaName = selectedAlarmArea.Entity.AlarmAreaName;
            LogService.Info(string.Format("[CtrlPlanManagementRight:ShowAlarmAreaPlan]DomainCode=[{0}], AlarmAreaName=[{1}], AlarmAreaID=[{2}].", domainCode, alarmAreaName, alarmAreaCode));
            // Null or empty results leave the scheduler empty for this area.
            List<Appointment> apts = AlarmAreaViewModel.GetAlarmAreaPlan(domainCode, alarmAreaCode, alarmAreaName);
            if (null != apts && 0 < apts.Count)
            {
                ctrlSheduler.AddAppointments(apts, alarmAreaCode, PlanType.Unknown);
            }
        }
        #endregion

        #region 代码轮巡计划

        /// <summary>
        /// 代码轮巡列表，行选择改变事件
        /// </summary>
        /// <param name="itemViewModel"></param>
        public void sequenceList_FocusRowChanged(SequenceItemViewModel itemViewModel)
        {
            // The stored sequence is shown again when the switch group is reopened or a switch
            // plan is edited.
            ctrlSheduler.ClearAppointments();
            SelectedCameraSwitch = itemViewModel;
            ShowCameraSwitchPlan(SelectedCameraSwitch);
        }

        /// <summary>
        /// Local switch plans and TV wall plans are added under two different group names, each the
        /// integer value of its plan type.
        /// </summary>
        private void ShowCameraSwitchPlan(SequenceItemViewModel selectedCameraSwitch)
        {
            IsCameraGroupExpanded = false;
            IsSwitchGroupExpanded = true;
            IsAlarmAreaGroupExpanded = false;

            if (null == selectedCameraSwitch)
            {
                ctrlSheduler.IsMenuEnabled = false;
                return;
            }

            ctrlSheduler.IsMenuEnabled = true;
            ctrlSheduler.OnAppointmentDelete -= ctrlSheduler_OnDeletePlan_Click;
            ctrlSheduler.OnAppointmentDelete += ctrlSheduler_OnDeletePlan_Click;

            string sequenceID = selectedCameraSwitch.Entity.SequenceID;
            LogService.Info(string.Format("[CtrlPlanManagementRight:ShowCameraSwitchPlan]SwitchID=[{0}].", sequenceID));
            List<Appointment> localApts = CameraSwitchPlanViewModel.ShowLocalSwitchPlan(sequenceID);
            if (null != localApts && 0 < localApts.Count)
            {
                ctrlSheduler.AddAppointments(localApts, ((int)PlanType.CameraChangePlanType).ToString(), PlanType.CameraChangePlanType);
            }

            List<Appointment> tvwallApts = CameraSwitchPlanViewModel.ShowTvWallSwitchPlan(sequenceID);
            if (null != tvwallApts && 0 < tvwallApts.Count)
            {
                ctrlSheduler.AddAppointments(tvwallApts, ((int)PlanType.TVASequencePlanType).ToString(), PlanType.TVASequencePlanType);
            }
        }
        #endregion

        #region 调度器控件事件处理

        /// <summary>
        /// 新计划添加事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctrlSheduler_OnNewPlan_Click(object sender, EditAppointmentFormEventArgs e)
        {
            LogService.Info(string.Format("[CtrlPlanManagementRight:ctrlSheduler_OnNewPlan_Click]Add plan."));
            // The new plan goes to the active group only when that group has a selection;
            // otherwise the click does nothing.
            if (IsCameraGroupExpanded && null != SelectedCamera)
            {
                EditCameraPlan(true, SelectedCamera);
            }
            else if (IsAlarmAreaGroupExpanded && null != SelectedAlarmArea)
            {
                EditAlarmAreaPlan(SelectedAlarmArea);
            }
            else if (IsSwitchGroupExpanded && null != SelectedCameraSwitch)
            {
                // A new sequence plan is always created as CameraChangePlanType.
                EditCameraSwitchPlan(true, PlanType.CameraChangePlanType);
            }
        }

        /// <summary>
        /// 计划编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctrlSheduler_OnEditAppointment_Open(object sender, EditAppointmentFormEventArgs e)
        {
            // GroupName holds the group string given to AddAppointments: the plan type number for
            // camera and switch plans, or the alarm area ID for alarm areas.
            string groupName = (string)e.Appointment.CustomFields["GroupName"];
            if (IsCameraGroupExpanded && null != SelectedCamera)
            {
                // SubGroupName carries the plan's description, which identifies which plan of this
                // type is edited.
                PlanType planType = (PlanType)ConvertHelper.ToInt(groupName);
                string subGroup = (string)e.Appointment.CustomFields["SubGroupName"];
                LogService.Info(string.Format("[CtrlPlanManagementRight:ctrlSheduler_OnEditAppointment_Open]Edit plan, CameraCode=[{0}], PlanType=[{1}], Description=[{2}].",
                    SelectedCamera.CameraCode, planType, subGroup));
                EditCameraPlan(false, SelectedCamera, planType, subGroup);
            }
            else if (IsAlarmAreaGroupExpanded && null != SelectedAlarmArea)
            {
                EditAlarmAreaPlan(SelectedAlarmArea);
            }
            else if (IsSwitchGroupExpanded && null != SelectedCameraSwitch)
            {
                // For switch plans SubGroupName holds the TV wall ID, which is passed on to
                // EditCameraSwitchPlan.
                PlanType planType = (PlanType)ConvertHelper.ToInt(groupName);
                string tvWallId = (string)e.Appointment.CustomFields["SubGroupName"];
                EditCameraSwitchPlan(false, planType, tvWallId);
            }
        }


        /// <summary>
        /// 编辑摄像机计划
        /// </summary>
        /// <param name="isAddNewPlan">是否是新建计划，如果是添加/修改，编辑时显示的数据不同</param>
        /// <param name="selectedCamera">当前选中的摄像机</param>
        /// <param name="planType"></param>
        /// <param name="subGroup"></param>
        private void EditCameraPlan(bool isAddNewPlan, PlanCameraTreeItemViewModel selectedCamera, PlanType planType = PlanType.Unknown, string subGroup = "")
        {
            // The view model fills apts and returns the type of the edited plan; Unknown means
            // nothing changed and the scheduler is left alone.
            var apts = new List<Appointment>();
            PlanType returnType = ViewModel.AddCameraPlan(isAddNewPlan, selectedCamera, apts, planType, subGroup);
            if (PlanType.Unknown != returnType)
            {
                LogService.Info(string.Format("[CtrlPlanManagementRight:EditCameraPlan]Edit plan, time count=[{0}].", apts.Count));

                string type = ((int)returnType).ToString();
                string groupName = string.Empty;
                // Guard plans are grouped by the first appointment's description, so the view
                // model is expected to return at least one appointment for them.
                if (PlanType.CameraGuardPlan == returnType)
                {
                    groupName = apts[0].Description;
                }
                else if (returnType == PlanType.CameraRecordPlanType || PlanType.CameraPatrolPlan == returnType)
                {
                    // Record and patrol plans are both removed with an empty sub group and
                    // reloaded synchronously from the view model, so the two groups refresh
                    // together after either one is edited.
                    ctrlSheduler.DeleteAppointments(((int)PlanType.CameraRecordPlanType).ToString(), groupName);
                    ctrlSheduler.DeleteAppointments(((int)PlanType.CameraPatrolPlan).ToString(), groupName);

                    apts = ViewModel.ShowCameraPlan(selectedCamera.CameraCode, PlanType.CameraRecordPlanType);
                    if (null != apts && 0 != apts.Count)
                    {
                        ctrlSheduler.AddAppointments(apts, ((int)PlanType.CameraRecordPlanType).ToString(), PlanType.CameraRecordPlanType);
                    }
                    apts = ViewModel.ShowCameraPlan(selectedCamera.CameraCode, PlanType.CameraPatrolPlan);
                    if (null != apts && 0 != apts.Count)
                    {
                        ctrlSheduler.AddAppointments(apts, ((int)PlanType.CameraPatrolPlan).ToString(), PlanType.CameraPatrolPlan);
                    }

                    return;
                }
                // For the other types, the old appointments of this type and sub group are
                // replaced by the edited ones.
                ctrlSheduler.DeleteAppointments(type, groupName);
                ctrlSheduler.AddAppointments(apts, type, returnType);
            }
        }


        /// <summary>
        /// 编辑报警区域计划
        /// </summary>
        /// <param name="selectedAlarmArea"></param>
        private void EditAlarmAreaPlan(AlarmAreaItemViewModel selectedAlarmArea)
        {
            // A null or empty result leaves the scheduler unchanged.
            List<Appointment> apts = AlarmAreaViewModel.EditAlarmAreaPlan(selectedAlarmArea);
            if (null != apts && 0 < apts.Count)
            {
                LogService.Info(string.Format("[CtrlPlanManagementRight:EditAlarmAreaPlan]Edit plan, time count=[{0}].", apts.Count));
                string groupName = selectedAlarmArea.Entity.AlarmAreaID;
                // The whole alarm area group is removed, using an empty sub group, before the new
                // appointments are added.
                ctrlSheduler.DeleteAppointments(groupName, string.Empty);
                ctrlSheduler.AddAppointments(apts, groupName, PlanType.Unknown);
            }
        }


        /// <summary>
        /// 编辑代巡轮巡计划
        /// </summary>
        /// <param name="isAddNewPlan"></param>
        /// <param name="planType"></param>
        /// <param name="tvWallId"></param>
        private void EditCameraSwitchPlan(bool isAddNewPlan, PlanType planType, string tvWallId = "")
        {
            // tvWallId is only logged here; the view model call receives just the add flag and the
            // plan type.
            LogService.Info(string.Format("[CtrlPlanManagementRight:EditCameraSwitchPlan]IsAddNewPlan=[{0}], PlanType=[{1}], TVWallID=[{2}].", isAddNewPlan, planType, tvWallId));
            // When the view model reports success the whole scheduler is cleared and the sequence
            // is reloaded inside a loading adorner.
            if (CameraSwitchPlanViewModel.AddNewSequencePlan(isAddNewPlan, planType))
            {
                ctrlSheduler.ClearAppointments();
                LoadingUtils.ShowLoadingAdornerAuto(this, () => ShowCameraSwitchPlan(SelectedCameraSwitch));
            }
        }


        /// <summary>
        /// 计划删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctrlSheduler_OnDeletePlan_Click(object sender, PersistentObjectCancelEventArgs e)
        {
            // Only Appointment objects are handled; anything else is ignored.
            var apt = e.Object as Appointment;
            if (null == apt)
            {
                return;
            }

            string groupName = (string)apt.CustomFields["GroupName"];
            if (IsCameraGroupExpanded && null != SelectedCamera)
            {
                //删除摄像机的计划
                var planType = (PlanType)ConvertHelper.ToInt(groupName);
                string subGroup = (string)apt.CustomFields["SubGroupName"];
                LogService.Info(string.Format("[CtrlPlanManagementRight:ctrlSheduler_OnDeletePlan_Click]Delete plan, CameraCode=[{0}], PlanType=[{1}], Description=[{2}].", SelectedCamera.CameraCode, planType, subGroup));
                // The scheduler removes the appointments only when the view model reports a
                // successful delete, so a failed delete leaves them visible.
                bool isSuccessed = ViewModel.DelPlan(SelectedCamera, planType, subGroup);
                if (isSuccessed)
                {
                    ctrlSheduler.DeleteAppointments(((int)planType).ToString(), subGroup);
                }
            }
            else if (IsAlarmAreaGroupExpanded && null != SelectedAlarmArea)
            {
                //删除报警域
                LogService.Info(string.Format("[CtrlPlanManagementRight:ctrlSheduler_OnDeletePlan_Click]Delete plan, AlarmAreaID=[{0}].", SelectedAlarmArea.Entity.AlarmAreaID));
                bool isSuccessed = AlarmAreaViewModel.DelAlarmAreaPlan(SelectedAlarmArea);
                if (isSuccessed)
                {
                    // Every appointment in the alarm area group is removed, since the sub group is
                    // empty.
                    ctrlSheduler.DeleteAppointments(SelectedAlarmArea.Entity.AlarmAreaID, string.Empty);
                }
            }
            else if (IsSwitchGroupExpanded && null != SelectedCameraSwitch)
            {
                var planType = (PlanType)ConvertHelper.ToInt(groupName);
                string tvWallId = (string)apt.CustomFields["SubGroupName"];
                LogService.Info(string.Format("[CtrlPlanManagementRight:ctrlSheduler_OnDeletePlan_Click]Delete plan, PlanType=[{0}], TVWallId=[{1}].", planType, tvWallId));
                // The TV wall ID stored as text is parsed to an int for the view model.
                bool isSuccessed = CameraSwitchPlanViewModel.DelCameraSwitchPlan(planType, ConvertHelper.ToInt(tvWallId));
                if (isSuccessed)
                {
                    ctrlSheduler.DeleteAppointments(((int)planType).ToString(), tvWallId);
                }
            }
        }

        #endregion

    }
}
