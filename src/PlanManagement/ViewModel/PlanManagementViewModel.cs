/*
 * Turns a camera's stored schedules (record, backup, patrol, capture and analysis plans) into
 * DevExpress scheduler appointments, and adds or deletes those schedules. ShowCameraPlan picks a
 * Get*Plan loader by PlanType. The loader fills a plan list from the business layer and returns
 * its time type, and the shared ComPlanViewModel then refills one of five appointment lists held
 * on this instance. Analysis plans take a separate path: GetAnalysisPlan queries three rule types,
 * and each scene's period type decides whether a once, daily or weekly appointment is built from
 * its time strings. AddCameraPlan opens a modal editor limited to the types collected through
 * InsertCameraPlanType, and DelPlan routes through DelCameraPlan to one delete method per plan
 * family.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.XtraScheduler;
using JALLATIX.CU.Common.Utils;
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.CU.PlanManagement.UI;
using JALLATIX.EIVS.CoreService;
using JALLATIX.EIVS.CoreService.Exceptions;
using JALLATIX.EIVS.CoreService.Extensions;

namespace JALLATIX.CU.PlanManagement.ViewModel
{
    /// <summary>
    /// Holds one appointment list per displayable plan type and keeps each list object for the life
    /// of the view model, so the screen can bind to a list once and see it refilled in place.
    /// </summary>
    public class PlanManagementViewModel : IVSViewModelBase
    {
        /// <summary>
        /// Shared renderer that turns plan entities into appointments; every ShowCameraPlan call
        /// goes through it, so it must already hold its day and week sub-view-models, which the
        /// constructor sets up.
        /// </summary>
        private readonly ComPlanViewModel ComPlanViewModel;
        private readonly BackupPlanBusiness BackupPlanBusiness = new BackupPlanBusiness();
        private readonly CapturePlanBusiness CapturePlanBusiness = new CapturePlanBusiness();
        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();
        /// <summary>
        /// Plan types the add dialog may offer. Callers reset it with ClearCameraPlanTypeList and
        /// refill it through InsertCameraPlanType before calling AddCameraPlan.
        /// </summary>
        private readonly List<PlanType> PlanTypesCanAdd = new List<PlanType>();
        private readonly RecordPlanBusiness RecordPlanBusiness = new RecordPlanBusiness();

        /// <summary>
        /// These five lists are the targets that GetPlanApts and ShowCameraPlan hand out by
        /// reference; clearing or refilling them changes what any earlier caller holding the same
        /// list sees.
        /// </summary>
        public List<Appointment> PlatRecordPlanApts = new List<Appointment>();
        public List<Appointment> PuRecordPlanApts = new List<Appointment>();
        public List<Appointment> PlatBackupPlanApts = new List<Appointment>();
        public List<Appointment> PuBackupPlanApts = new List<Appointment>();
        public List<Appointment> CruisePlanApts = new List<Appointment>();

        /// <summary>
        /// Creates the shared ComPlanViewModel with a day view-model and a week view-model (the
        /// week one is passed DayOfWeek.Sunday), and gives each a RangePanelViewModel per day
        /// before any plan is shown.
        /// </summary>
        public PlanManagementViewModel()
        {
            ComPlanViewModel = new ComPlanViewModel(true, null);
            ComPlanViewModel.DayTimePlanViewModel = new DayTimePlanViewModel(false, PlanType.PlatRecordPlan)
                {
                    Day = new RangePanelViewModel(),
                };
            ComPlanViewModel.WeekTimePlanViewModel = new WeekTimePlanViewModel(false, PlanType.PlatRecordPlan, DayOfWeek.Sunday)
                {
                    Monday = new RangePanelViewModel(),
                    Tuesday = new RangePanelViewModel(),
                    Wednesday = new RangePanelViewModel(),
                    Thursday = new RangePanelViewModel(),
                    Friday = new RangePanelViewModel(),
                    Saturday = new RangePanelViewModel(),
                    Sunday = new RangePanelViewModel()
                };
        }

        public void ClearCameraPlanTypeList()
        {
            PlanTypesCanAdd.Clear();
        }

        /// <summary>
        /// Ignores a type that is already present, so calling this repeatedly for the same type
        /// leaves one entry.
        /// </summary>
        public void InsertCameraPlanType(PlanType planType)
        {
            if (!PlanTypesCanAdd.Contains(planType))
            {
                PlanTypesCanAdd.Add(planType);
            }
        }

        /// <summary>
        /// Empties the five lists in place rather than replacing them, so references already handed
        /// out by GetPlanApts or ShowCameraPlan stay valid but become empty.
        /// </summary>
        public void ClearPlanApts()
        {
            PlatRecordPlanApts.Clear();
            PuRecordPlanApts.Clear();
            PlatBackupPlanApts.Clear();
            PuBackupPlanApts.Clear();
            CruisePlanApts.Clear();
        }

        /// <summary>
        /// Returns the list object kept for the given type, not a copy; any type outside the five
        /// listed cases, such as CapturePlan or Preset, yields null.
        /// </summary>
        public List<Appointment> GetPlanApts(PlanType planType)
        {
            List<Appointment> planApts = null;

            switch (planType)
            {
                case PlanType.PlatRecordPlan:
                    planApts = PlatRecordPlanApts;
                    break;
                case PlanType.PUOrDCGRecordPlan:
                    planApts = PuRecordPlanApts;
                    break;
                case PlanType.PlatBackupPlan:
                    planApts = PlatBackupPlanApts;
                    break;
                case PlanType.PUOrDCGBackupPlan:
                    planApts = PuBackupPlanApts;
                    break;
                case PlanType.VideoPatrolPlan:
                    planApts = CruisePlanApts;
                    break;
            }

            return planApts;
        }

        /// <summary>
        /// Reloads one plan type for a camera into its matching appointment list and returns that
        /// same list object. For example, PlatRecordPlan loads through GetRecordPlan with
        /// PlatStorage and refills PlatRecordPlanApts. Types without a case return null and touch
        /// no list.
        /// </summary>
        public List<Appointment> ShowCameraPlan(string cameraCode, PlanType planType)
        {
            List<Appointment> planApts = null;
            var tPlanType = PlanTimeType.NoPlan;

            var planList = new List<ComPlanInfoEntity>();
            var dayPlanList = new List<DayPlanInfoEntity>();
            // Only the backup loaders set this one-off execution date; the other types pass it on
            // as an empty string.
            string strOnceDate = String.Empty;
            switch (planType)
            {
                case PlanType.PlatRecordPlan:
                    tPlanType = GetRecordPlan(cameraCode, StorageType.PlatStorage, planList);
                    planApts = PlatRecordPlanApts;
                    break;
                case PlanType.PUOrDCGRecordPlan:
                    tPlanType = GetRecordPlan(cameraCode, StorageType.PUStorage, planList);
                    planApts = PuRecordPlanApts;
                    break;
                case PlanType.PlatBackupPlan:
                    tPlanType = GetBackupPlan(cameraCode, StorageType.PlatStorage, planList, ref strOnceDate);
                    planApts = PlatBackupPlanApts;
                    break;
                case PlanType.PUOrDCGBackupPlan:
                    tPlanType = GetBackupPlan(cameraCode, StorageType.PUStorage, planList, ref strOnceDate);
                    planApts = PuBackupPlanApts;
                    break;
                case PlanType.VideoPatrolPlan:
                    tPlanType = GetPtzPlan(cameraCode, planType, dayPlanList);
                    planApts = CruisePlanApts;
                    break;
                default:
                    break;
            }

            // Reached for any type the switch above did not handle, leaving the stored lists
            // untouched.
            if (null == planApts)
            {
                return null;
            }
            // The target list is emptied before rendering, so a camera with no schedule leaves an
            // empty list instead of the previous camera's appointments.
            planApts.Clear(); 
            // Rendering runs when the loader reported an all-day plan, even with no periods, or
            // when either the period list or the day-plan list has entries; otherwise only the
            // no-schedule log line is written.
            if ((PlanTimeType.AllDayPlan == tPlanType) || (0 < planList.Count) || (0 < dayPlanList.Count))
            {
                LogService.Info(string.Format("[PlanManagementViewModel:ShowCameraPlan]CameraCode=[{0}], PlanType=[{1}], Schedule=[{2}].",
                    cameraCode, planType, tPlanType));

                // Patrol schedules arrive as day-plan entities and go to ShowPtzPlanList with an
                // empty one-off date; every other type is rendered from the period list together
                // with the backup one-off date.
                if ((planType == PlanType.Preset) || (PlanType.VideoPatrolPlan == planType))
                {
                    ComPlanViewModel.ShowPtzPlanList(tPlanType, dayPlanList, planApts, planType.FindResource(true), "");
                }
                else
                {
                    ComPlanViewModel.ShowPlanList(tPlanType, planList, planApts, planType.FindResource(true), strOnceDate);
                }

                // Rendering can still produce no appointments even when plan data was found; that
                // case is only logged.
                if (0 >= planApts.Count)
                {
                    LogService.Info(string.Format("[PlanManagementViewModel:ShowCameraPlan]CameraCode=[{0}], PlanType=[{1}], No Schedule Finally.",
                        cameraCode, planType));
                }
            }
            else
            {
                LogService.Info(string.Format("[PlanManagementViewModel:ShowCameraPlan]CameraCode=[{0}], PlanType=[{1}], No Schedule.", cameraCode, planType));
            }

            return planApts;
        }

        /// <summary>
        /// Opens the modal plan editor for the selected camera. On OK it appends the editor's
        /// appointments to the caller's list and returns the plan type chosen there. Cancel, or an
        /// editor that reports its plan as not normal, returns PlanType.NoPlan and leaves apts
        /// unchanged.
        /// </summary>
        public PlanType AddCameraPlan(bool isAddNewPlan, PlanCameraTreeItemViewModel selectedCamera, List<Appointment> apts, PlanType editPlanType,
            string subGroup)
        {
            LogService.Info(string.Format("[PlanManagementViewModel:AddCameraPlan]CameraCode=[{0}], CameraName=[{1}], IsAddNewPlan=[{2}], PlanTypes Count=[{3}].",
                selectedCamera.CameraCode, selectedCamera.CameraName, isAddNewPlan, PlanTypesCanAdd.Count));

            var winCameraPlan = new WinCameraPlan(isAddNewPlan, selectedCamera, PlanTypesCanAdd, editPlanType, subGroup);
            // The window is constructed before this check, but it is shown only when it reports
            // its plan as normal.
            if (winCameraPlan.IsPlanNormal)
            {
                LogService.Info(string.Format("[PlanManagementViewModel:AddCameraPlan]Plan is normal. Will open new window."));

                winCameraPlan.ShowDialog();
                if (winCameraPlan.DialogResult == true)
                {
                    var selectedType = winCameraPlan.ViewModel.SelectedPlanType;

                    // Appends rather than replaces, so the caller decides whether apts is cleared
                    // first.
                    apts.AddRange(winCameraPlan.AptList);
                    return selectedType;
                }

                return PlanType.NoPlan;
            }

            LogService.Info(string.Format("[PlanManagementViewModel:AddCameraPlan]Plan is abnormal. Will not open new window."));
            return PlanType.NoPlan;
        }


        /// <summary>
        /// Logs the request and delegates to DelCameraPlan; for analysis plans the subGroup value
        /// is what DeleteAnalysisPlan receives as its plan id.
        /// </summary>
        public bool DelPlan(PlanCameraTreeItemViewModel selectedCamera, PlanType planType, string subGroup)
        {
            LogService.Info(string.Format("[PlanManagementViewModel:DelPlan]CameraCode=[{0}], CameraName=[{1}], PlanType=[{2}], SubGroup=[{3}].",
                selectedCamera.CameraCode, selectedCamera.CameraName, planType, subGroup));

            return DelCameraPlan(selectedCamera.CameraCode, planType, subGroup);
        }

        /// <summary>
        /// Appends the stored periods for the given storage location to planList and returns the
        /// plan's time type. An empty or null camera code, or any exception from the business call,
        /// returns NoPlan and leaves the list as it was.
        /// </summary>
        public PlanTimeType GetRecordPlan(string cameraCode, StorageType recordMethod, List<ComPlanInfoEntity> planList)
        {
            var retType = PlanTimeType.NoPlan;
            if (!String.IsNullOrEmpty(cameraCode))
            {
                try
                {
                    var oldPlanEntity = RecordPlanBusiness.GetRecordPlan(cameraCode, recordMethod);
                    planList.AddRange(oldPlanEntity.PlanList);

                    retType = oldPlanEntity.PlanType;
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetRecordPlan]Exception!"));
                }
            }

            return retType;
        }

        /// <summary>
        /// Loads a backup plan for one storage location. It writes the one-off execution date into
        /// strOnceDate when the plan has one, appends the periodic execution entries to planList
        /// and returns the schedule type. Exceptions are logged and yield NoPlan.
        /// </summary>
        public PlanTimeType GetBackupPlan(string cameraCode, StorageType recordMethod, List<ComPlanInfoEntity> planList, ref string strOnceDate)
        {
            var retType = PlanTimeType.NoPlan;
            if (!String.IsNullOrEmpty(cameraCode))
            {
                try
                {
                    var tBackupPlanReqEntity = new BackupPlanReqEntity
                        {
                            CameraCode = cameraCode,
                            PlanType = recordMethod
                        };

                    var tBackupPlanEntity = BackupPlanBusiness.GetBackupPlan(tBackupPlanReqEntity);
                    // strOnceDate is assigned before the periodic entries are added, so if adding
                    // them throws, the caller still sees the date while the returned type stays
                    // NoPlan.
                    if (null != tBackupPlanEntity.PlanInfo.OneOffInfo)
                    {
                        strOnceDate = tBackupPlanEntity.PlanInfo.OneOffInfo.ExecuteDate;
                    }
                    planList.AddRange(tBackupPlanEntity.PlanInfo.ExecutePlan);

                    retType = tBackupPlanEntity.PlanInfo.ScheduleType;
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetBackupPlan]Exception!"));
                }
            }
            return retType;
        }

        /// <summary>
        /// Capture entries are first converted into record-plan entities, so capture schedules can
        /// be passed in the same ComPlanInfoEntity form used by the record and backup plans.
        /// </summary>
        public PlanTimeType GetCapturePlan(string cameraCode, List<ComPlanInfoEntity> planList)
        {
            var retType = PlanTimeType.NoPlan;
            if (!String.IsNullOrEmpty(cameraCode))
            {
                try
                {
                    var tCapturePlanEntity = CapturePlanBusiness.GetCapturePlan(cameraCode);
                    var rplanlist = CapturePlanBusiness.CaptureEntityListToRecordPlanEntityList(tCapturePlanEntity.PlanList);
                    planList.AddRange(rplanlist);

                    // A plain numeric cast between the two enum types, so the capture plan's value
                    // is read as whichever PlanTimeType has the same number.
                    retType = (PlanTimeType)tCapturePlanEntity.PlanType;
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetCapturePlan]Exception!"));
                }
            }

            return retType;
        }

        /// <summary>
        /// Builds the PTZ day plans for one camera with three business calls: preset locations,
        /// cruise lists and the camera's cruise plan. Only the entries that
        /// ExtractPresetOrCruisePlan returns for planType are appended. Any failure is logged and
        /// returns NoPlan.
        /// </summary>
        public PlanTimeType GetPtzPlan(string cameraCode, PlanType planType, List<DayPlanInfoEntity> planList)
        {
            var retType = PlanTimeType.NoPlan;
            if (!String.IsNullOrEmpty(cameraCode))
            {
                try
                {
                    var tPresetInfo = PlanManagementBusiness.GetPreSetLocationInfo(cameraCode);
                    var tCruiseInfo = PlanManagementBusiness.GetCruiseListInfo(cameraCode);
                    var tPlanInfo = PlanManagementBusiness.GetCruisePlan(cameraCode);
                    // The plan's day list is passed to MapTrackIdWithName together with the preset
                    // and cruise info fetched above, before the list is filtered by type.
                    PlanManagementBusiness.MapTrackIdWithName(tPlanInfo.DayPlanInfoList, tPresetInfo, tCruiseInfo);

                    // The returned time type belongs to the whole cruise plan, while only the
                    // filtered day entries are appended to planList.
                    planList.AddRange(PlanManagementBusiness.ExtractPresetOrCruisePlan(planType, tPlanInfo.DayPlanInfoList));
                    retType = tPlanInfo.PlanType;
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetPtzPlan]Exception!"));
                }
            }
            return retType;
        }

        /// <summary>
        /// Appends analysis appointments for three rule types in turn: behaviour analysis, face
        /// identification and video quality. apts is not cleared here, so results add to whatever
        /// the caller already put in it. An empty camera code adds nothing.
        /// </summary>
        public void GetAnalysisPlan(string cameraCode, List<Appointment> apts)
        {
            if (!String.IsNullOrEmpty(cameraCode))
            {
                List<PlanNameInfoEntity> sceneList;
                //获取行为分析规则
                try
                {
                    // Each rule type runs in its own try block, so a failure fetching or
                    // converting one type is logged and the next type is still queried.
                    sceneList = AnalysisPlanBusiness.GetPlanInfoList(cameraCode, VideoType.VideoSource,
                        RuleType.BehaviourAnalysis);
                    LogService.Info(string.Format("[PlanManagementViewModel:GetAnalysisPlan]RuleType.BehaviourAnalysis, Scenes count=[{0}].", sceneList.Count));
                    GetAnalysisPlanFromScene(sceneList, apts);
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetAnalysisPlan]Exception!"));
                }

                //获取人脸识别规则
                try
                {
                    sceneList = AnalysisPlanBusiness.GetPlanInfoList(cameraCode, VideoType.VideoSource,
                        RuleType.FaceIndentify);
                    LogService.Info(string.Format("[PlanManagementViewModel:GetAnalysisPlan]RuleType.FaceIndentify, Scenes count=[{0}].", sceneList.Count));
                    GetAnalysisPlanFromScene(sceneList, apts);
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetAnalysisPlan]Exception!"));
                }

                //获取视频质量规则
                try
                {
                    sceneList = AnalysisPlanBusiness.GetPlanInfoList(cameraCode, VideoType.VideoSource,
                        RuleType.VideoQuality);
                    LogService.Info(string.Format("[PlanManagementViewModel:GetAnalysisPlan]RuleType.VideoQuality, Scenes count=[{0}].", sceneList.Count));
                    GetAnalysisPlanFromScene(sceneList, apts);
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetAnalysisPlan]Exception!"));
                }
            }
        }

        /// <summary>
        /// For each scene, fetches its task by PlanId and converts the task's plan info into
        /// appointments. The try sits inside the loop, so a failing scene is logged and skipped
        /// while the remaining scenes are still processed.
        /// </summary>
        private void GetAnalysisPlanFromScene(List<PlanNameInfoEntity> sceneList, List<Appointment> apts)
        {
            foreach (var scene in sceneList)
            {
                LogService.Info(string.Format("[PlanManagementViewModel:GetAnalysisPlanFromScene]PlanName=[{0}], PlanId=[{1}].", scene.PlanName, scene.PlanId));
                try
                {
                    var analysisTask = AnalysisPlanBusiness.GetCameraPlanByTaskReq(scene.PlanId);
                    var planInfo = analysisTask.TaskInfo.PlanElement.PlanInfo;
                    // Scenes whose task carries no plan info add nothing.
                    if (null != planInfo)
                    {
                        UpdateSchedulerAppointment(planInfo, apts);
                    }
                }
                catch (Exception)
                {
                    LogService.Error(string.Format("[PlanManagementViewModel:GetAnalysisPlanFromScene]Exception!"));
                }
            }
        }

        /// <summary>
        /// 更新日程表时间
        /// </summary>
        private void UpdateSchedulerAppointment(PlanInfoEntity planInfo, List<Appointment> apts) 
        {
            LogService.Debug("[Intelligent]-[UI], UpdateSchedulerAppointment <----");

            // Selects the builder by period type; any other value adds no appointment and only
            // logs a warning.
            if (planInfo.PeriodType == PlanPeriodType.Once)
            {
                AddOneTimeAppointment(planInfo, apts);
            }
            else if (planInfo.PeriodType == PlanPeriodType.Daily)
            {
                AddDailyAppointment(planInfo, apts);
            }
            else if (planInfo.PeriodType == PlanPeriodType.Weekly)
            {
                AddWeeklyAppointment(planInfo, apts);
            }
            else
            {
                LogService.WarnFormatted("[Intelligent]-[UI], wrong plan period type:{0}!", planInfo.PeriodType);
            }
            LogService.Debug("[Intelligent]-[UI], UpdateSchedulerAppointment ---->");
        }

        /// <summary>
        /// 添加“单次”日程
        /// </summary>
        private void AddOneTimeAppointment(PlanInfoEntity planInfo, List<Appointment> apts)
        {
            LogService.Debug("[Intelligent]-[UI], AddOneTimeAppointment <----");
            try
            {
                // A once plan without one-time details adds nothing; date strings that fail to
                // parse are caught below, so the plan is skipped rather than stopping the scene
                // loop.
                OneTimePlanEntity oneTimePlan = planInfo.OneTimePlan;
                if (null != oneTimePlan)
                {
                    Appointment apt = new Appointment();
                    // The subject joins the analysis type's resource text with the plan name, in
                    // the form TypeText(PlanName); the daily and weekly builders use the same
                    // format.
                    apt.Subject = string.Format("{0}({1})", PlanType.IntelliAnalysisPlan.FindResource(true), planInfo.PlanName);
                    apt.Location = "Once".FindResource();
                    // Description carries the plan id on every analysis appointment, in the once,
                    // daily and weekly builders alike.
                    apt.Description = planInfo.PlanId;
                    OneTimePlanEntity planEntity = planInfo.OneTimePlan;
                    // Each date is built by joining an eight-digit day string with a six-digit
                    // time string and parsing the result exactly as yyyyMMddHHmmss.
                    apt.Start = GetStartDate(planEntity);
                    apt.End = GetStopDate(planEntity);

                    apts.Add(apt);
                }
            }
            catch (Exception vde)                               // 由于日程事件计算公式不规范，比如从0点开始的事件也会被计算为当天的23：59，因此在此捕获异常。
            {
                LogService.WarnFormatted("[Intelligent]-[UI], Add schedule appointment error, {0}", vde.Message);
            }

            LogService.Debug("[Intelligent]-[UI], AddOneTimeAppointment ---->");
        }

        /// <summary>
        /// 添加“每日”日程
        /// </summary>
        private void AddDailyAppointment(PlanInfoEntity planInfo, List<Appointment> apts)
        {
            LogService.Debug("[Intelligent]-[UI], AddDailyAppointment <----");
            // Each time range in DayPlan becomes its own daily-recurring appointment, so a plan
            // with three ranges adds three appointments.
            if (null != planInfo.DayPlan)
            {
                var subject = string.Format("{0}({1})", PlanType.IntelliAnalysisPlan.FindResource(true), planInfo.PlanName);

                foreach (PlanTimeEntity timeEntity in planInfo.DayPlan)
                {
                    // 创建日程
                    Appointment appointment = CreateAppointments(subject, timeEntity.StrStartTime, timeEntity.StrEndTime);
                    appointment.Subject = subject;
                    appointment.Location = "PlanTimeType.DailyPlan".FindResource();
                    appointment.Description = planInfo.PlanId;

                    // 每日重复信息
                    appointment.RecurrenceInfo.Type = RecurrenceType.Daily;

                    apts.Add(appointment);
                }
            }
            LogService.Debug("[Intelligent]-[UI], AddDailyAppointment ---->");
        }

        /// <summary>
        /// 添加“每周”日程
        /// </summary>
        private void AddWeeklyAppointment(PlanInfoEntity planInfo, List<Appointment> apts)
        {
            LogService.Debug("[Intelligent]-[UI], AddWeeklyAppointment <----");
            if (null != planInfo.WeekPlan)
            {
                var subject = string.Format("{0}({1})", PlanType.IntelliAnalysisPlan.FindResource(true), planInfo.PlanName);

                // Produces one appointment for each (weekday, time range) pair. A plan with Monday
                // and Friday entries, each holding two ranges, adds four appointments.
                foreach (WeekDayEntity wkdEntity in planInfo.WeekPlan)
                {
                    foreach (PlanTimeEntity timeEntity in wkdEntity.WeekPlanTimeList)
                    {
                        // 创建日程
                        Appointment appointment = CreateAppointments(subject, timeEntity.StrStartTime, timeEntity.StrEndTime);
                        // A null appointment ends only the inner loop, so the current weekday's
                        // remaining ranges are skipped while the next weekday is still processed.
                        if (null == appointment)
                        {
                            break;
                        }

                        appointment.Location = "PlanTimeType.WeeklyPlan".FindResource();
                        appointment.Description = planInfo.PlanId;

                        // 每周重复信息
                        appointment.RecurrenceInfo.Type = RecurrenceType.Weekly;
                        // Periodicity 1 makes the pattern repeat every week rather than every few
                        // weeks.
                        appointment.RecurrenceInfo.Periodicity = 1;
                        // Each appointment recurs on exactly one weekday taken from its parent day
                        // entry; a DayType outside the seven listed values leaves WeekDays at
                        // whatever the new RecurrenceInfo already held.
                        switch (wkdEntity.Week)
                        {
                            case DayType.Monday: appointment.RecurrenceInfo.WeekDays = DevExpress.XtraScheduler.WeekDays.Monday; break;
                            case DayType.Tuesday: appointment.RecurrenceInfo.WeekDays = DevExpress.XtraScheduler.WeekDays.Tuesday; break;
                            case DayType.Wednesday: appointment.RecurrenceInfo.WeekDays = DevExpress.XtraScheduler.WeekDays.Wednesday; break;
                            case DayType.Thursday: appointment.RecurrenceInfo.WeekDays = DevExpress.XtraScheduler.WeekDays.Thursday; break;
                            case DayType.Friday: appointment.RecurrenceInfo.WeekDays = DevExpress.XtraScheduler.WeekDays.Friday; break;
                            case DayType.Saturday: appointment.RecurrenceInfo.WeekDays = DevExpress.XtraScheduler.WeekDays.Saturday; break;
                            case DayType.Sunday: appointment.RecurrenceInfo.WeekDays = DevExpress.XtraScheduler.WeekDays.Sunday; break;
                            default: break;
                        }

                        apts.Add(appointment);
                    }
                }
            }
            LogService.Debug("[Intelligent]-[UI], AddWeeklyAppointment ---->");
        }

        /// <summary>
        /// 新建日程
        /// </summary>
        private Appointment CreateAppointments(string subject, string startTime, string endTime)
        {
            LogService.Debug("[Intelligent]-[UI], CreateAppointments <----");

            // Times are expected as HHmmss strings. "083015" gives today plus 8 hours, 30 minutes
            // and 15 seconds. A string shorter than six characters, or one containing non-digits,
            // throws.
            DateTime startDateTime = DateTime.Today.AddHours(int.Parse(startTime.Substring(0, 2)));
            DateTime endDateTime = DateTime.Today.AddHours(int.Parse(endTime.Substring(0, 2)));
            startDateTime = startDateTime.AddMinutes(int.Parse(startTime.Substring(2, 2)));
            startDateTime = startDateTime.AddSeconds(int.Parse(startTime.Substring(4, 2)));
            endDateTime = endDateTime.AddMinutes(int.Parse(endTime.Substring(2, 2)));
            endDateTime = endDateTime.AddSeconds(int.Parse(endTime.Substring(4, 2)));

            // The appointment is created as a Pattern so that the RecurrenceInfo set by the daily
            // and weekly callers makes it repeat.
            Appointment appointment = new Appointment(AppointmentType.Pattern);
            appointment.Subject = subject;
            appointment.Start = startDateTime;
            appointment.End = endDateTime;
            // The recurrence starts at today's start time and has no end date, so the series
            // begins today and runs on without limit.
            appointment.RecurrenceInfo.Start = appointment.Start;
            appointment.RecurrenceInfo.Range = RecurrenceRange.NoEndDate;

            LogService.Debug("[Intelligent]-[UI], CreateAppointments ---->");
            return appointment;
        }

        /// <summary>
        /// 获取开始日期
        /// </summary>
        private DateTime GetStartDate(OneTimePlanEntity planEntity)
        {
            // ParseExact with a null provider uses the current culture. Input in any other layout
            // throws FormatException, which AddOneTimeAppointment catches.
            return DateTime.ParseExact(planEntity.StartDay + planEntity.StartTime, "yyyyMMddHHmmss", null);
        }

        /// <summary>
        /// 获取结束日期
        /// </summary>
        private DateTime GetStopDate(OneTimePlanEntity planEntity)
        {
            return DateTime.ParseExact(planEntity.StopDay + planEntity.EndTime, "yyyyMMddHHmmss", null);
        }

        /// <summary>
        /// Maps the plan type to one delete operation. Record and backup types also pick platform
        /// or PU storage, and Preset and VideoPatrolPlan both use DeleteCruisePlan. For an analysis
        /// plan, subGroup is passed on as the plan id.
        /// </summary>
        public bool DelCameraPlan(string cameraCode, PlanType planType, string subGroup)
        {
            var delRet = false;
            StorageType tstorage;

            switch (planType)
            {
                case PlanType.PlatRecordPlan:
                case PlanType.PUOrDCGRecordPlan:

                    tstorage = (PlanType.PlatRecordPlan == planType) ? StorageType.PlatStorage : StorageType.PUStorage;
                    delRet = DeleteRecordPlan(cameraCode, tstorage);
                    break;
                case PlanType.PlatBackupPlan:
                case PlanType.PUOrDCGBackupPlan:

                    tstorage = (PlanType.PlatBackupPlan == planType) ? StorageType.PlatStorage : StorageType.PUStorage;
                    delRet = DeleteBackupPlan(cameraCode, tstorage);
                    break;
                case PlanType.CapturePlan:


                    delRet = DeleteCapturePlan(cameraCode);
                    break;
                case PlanType.IntelliAnalysisPlan:
                    delRet = DeleteAnalysisPlan(cameraCode, subGroup);
                    break;
                case PlanType.Preset:
                case PlanType.VideoPatrolPlan:

                    delRet = DeleteCruisePlan(cameraCode, planType);
                    break;

                // Any other type deletes nothing and reports false.
                default:
                    break;
            }

            return delRet;
        }

        /// <summary>
        /// Deletes one camera's record plan by wrapping the code in a one-element list for the
        /// business call.
        /// </summary>
        public bool DeleteRecordPlan(string cameraCode, StorageType storageType)
        {
            try
            {
                var tCameraCodeList = new List<string>();
                tCameraCodeList.Add(cameraCode);
                RecordPlanBusiness.DelRecordPlan(tCameraCodeList, storageType);
            }
            catch (IVSException ex)
            {
                // Only IVSException is caught here; it is shown to the user and turned into false,
                // while any other exception type reaches the caller.
                MessageBoxDialog.ShowIVSException(ex);
                return false;
            }

            return true;
        }

        public bool DeleteBackupPlan(string cameraCode, StorageType storageType)
        {
            try
            {
                // The request names the camera and the storage location whose backup plan is
                // removed.
                var delBackupPlanReqEntity = new BackupPlanDelReqEntity()
                {
                    CameraCode = cameraCode,
                    PlanType = storageType,
                };

                BackupPlanBusiness.DelBackupPlan(delBackupPlanReqEntity);
            }
            catch (IVSException ex)
            {
                MessageBoxDialog.ShowIVSException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same pattern as the record and backup deletes: an IVSException is shown in a
        /// message box and returns false, and success returns true.
        /// </summary>
        public bool DeleteCapturePlan(string cameraCode)
        {
            try
            {
                CapturePlanBusiness.DelCapturePlan(cameraCode);
            }
            catch (IVSException ex)
            {
                MessageBoxDialog.ShowIVSException(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes an analysis schedule by fetching the task for planId, clearing its week, day and
        /// one-time parts, and writing the emptied plan back for this one camera. A task with no
        /// plan info is left unchanged but still returns true. Any exception is logged and returns
        /// false.
        /// </summary>
        public bool DeleteAnalysisPlan(string cameraCode, string planId)
        {
            try
            {
                var analysisTask = AnalysisPlanBusiness.GetCameraPlanByTaskReq(planId);
                var _planElement = analysisTask.TaskInfo.PlanElement;

                if (null != _planElement.PlanInfo)
                {
                    // All three schedule parts are cleared, whichever period type the plan uses,
                    // so no time ranges remain in the plan that is written back.
                    _planElement.PlanInfo.WeekPlan = null;
                    _planElement.PlanInfo.DayPlan = null;
                    _planElement.PlanInfo.OneTimePlan = null;

                    var _cameras = new List<CameraEntity>() { new CameraEntity() { CameraID = cameraCode } };
                    // The update is sent for a single camera entity built from the code, together
                    // with the rule group id read from the same task.
                    AnalysisPlanBusiness.UpdateLivePlanInfo(_cameras, _planElement.PlanInfo, _planElement.RuleGroupId);

                    LogService.Info(string.Format("[PlanManagementViewModel:DeleteAnalysisPlan]Sucess!"));
                }
            }
            catch (Exception)
            {
                LogService.Error(string.Format("[PlanManagementViewModel:DeleteAnalysisPlan]Exception!"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Preset and patrol entries share one cruise plan, so deleting one kind reads the whole
        /// plan, keeps only the other kind and saves the result. Any exception is logged and
        /// returns false.
        /// </summary>
        public bool DeleteCruisePlan(string cameraCode, PlanType planType)
        {
            try
            {
                var _cruisePlan = PlanManagementBusiness.GetCruisePlan(cameraCode);

                // The filter asks for the opposite type: deleting Preset keeps what
                // ExtractPresetOrCruisePlan returns for VideoPatrolPlan, and deleting a patrol
                // keeps the Preset entries.
                var dayPlanInfoList = PlanManagementBusiness.ExtractPresetOrCruisePlan(((planType == PlanType.Preset) ? PlanType.VideoPatrolPlan : PlanType.Preset), _cruisePlan.DayPlanInfoList);
                _cruisePlan.DayPlanInfoList = dayPlanInfoList;

                // The reduced plan is written back whole, replacing the stored day list.
                PlanManagementBusiness.SetCruisePlan(_cruisePlan);
            }
            catch (Exception)
            {
                LogService.Error(string.Format("[PlanManagementViewModel:DeleteCruisePlan]Exception!"));
                return false;
            }

            return true;
        }
    }
}
