/*
 * Edit view models for each plan kind share one flow. The constructor reads the current plan
 * through a business object and loads it into ComPlanViewModel. CreatePlan reads back the
 * validated list, has the subclass's SavePlan write it, and returns the plan's appointments for
 * the scheduler. A null result means nothing was saved: bad time text, a once date not in yyyyMMdd
 * form, or a track not among Choices. Subclasses differ in which time types they offer and how
 * they map the list onto their own entity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.XtraScheduler;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;

namespace JALLATIX.CU.Common.ViewModel.Plan
{
    /// <summary>
    /// 计划编辑视图模型：加载当前计划，确定时保存到平台并返回其日程
    /// </summary>
    public abstract class PlanEditViewModel : IVSViewModelBase
    {
        protected PlanEditViewModel(params PlanTimeType[] planTimeTypes)
        {
            // Both panels are created here, in the base constructor, which runs before each
            // subclass constructor calls LoadPlan, and LoadPlan needs them.
            ComPlanViewModel = new ComPlanViewModel(false, planTimeTypes)
                {
                    DayTimePlanViewModel = new DayTimePlanViewModel(false, PlanType.OtherTypePlan),
                    WeekTimePlanViewModel = new WeekTimePlanViewModel(false, PlanType.OtherTypePlan, DayOfWeek.Sunday)
                };
        }

        public ComPlanViewModel ComPlanViewModel { get; private set; }

        /// <summary>
        /// 计划的对象（预置位、巡航轨迹、电视墙），没有时为null
        /// </summary>
        public List<KeyValuePair<int, string>> Choices { get; protected set; }

        public int SelectedChoice { get; set; }

        /// <summary>
        /// 单次计划的日期（yyyyMMdd）
        /// </summary>
        public string OnceDate { get; set; }

        public List<Appointment> AptList { get; private set; }

        /// <summary>
        /// 保存计划，返回其日程；输入不是计划时为null
        /// </summary>
        public List<Appointment> CreatePlan(string name)
        {
            List<ComPlanInfoEntity> planList = ComPlanViewModel.GetPlanList();
            // AptList is replaced on every call, with null when the edited times were rejected.
            AptList = null == planList ? null : SavePlan(ComPlanViewModel.PlanTimeType, planList, name);
            return AptList;
        }

        protected abstract List<Appointment> SavePlan(PlanTimeType planType, List<ComPlanInfoEntity> planList, string name);

        /// <summary>
        /// Appointments for once plans take their date from OnceDate.
        /// </summary>
        protected List<Appointment> ShowPlan(PlanTimeType planType, List<ComPlanInfoEntity> planList, string name)
        {
            var apts = new List<Appointment>();
            ComPlanViewModel.ShowPlanList(planType, planList, apts, name, OnceDate);
            return apts;
        }
    }

    /// <summary>
    /// 时间段计划（录像计划、报警区域布防计划）的编辑
    /// </summary>
    public class ComPlanEditViewModel : PlanEditViewModel
    {
        private readonly Action<ComPlanEntity> savePlan;

        public ComPlanEditViewModel(ComPlanEntity plan, Action<ComPlanEntity> savePlan)
            : base(PlanTimeType.AllDayPlan, PlanTimeType.DailyPlan, PlanTimeType.WeeklyPlan)
        {
            // The callback is kept for SavePlan; loading happens here, before any save.
            this.savePlan = savePlan;
            ComPlanViewModel.LoadPlan(plan.PlanType, plan.PlanList);
        }

        protected override List<Appointment> SavePlan(PlanTimeType planType, List<ComPlanInfoEntity> planList, string name)
        {
            // The callback receives a new entity built from the chosen type and list; the same
            // list then drives the appointments.
            savePlan(new ComPlanEntity { PlanType = planType, PlanList = planList });
            return ShowPlan(planType, planList, name);
        }
    }

    public class RecordPlanEditViewModel : ComPlanEditViewModel
    {
        /// <summary>
        /// This is static because the base constructor call can only use static members; the lambda
        /// that saves the plan captures it.
        /// </summary>
        private static readonly RecordPlanBusiness RecordPlanBusiness = new RecordPlanBusiness();

        public RecordPlanEditViewModel(string cameraCode, StorageType storageType)
            : base(RecordPlanBusiness.GetRecordPlan(cameraCode, storageType), plan => RecordPlanBusiness.SetRecordPlan(cameraCode, storageType, plan))
        {
        }
    }

    public class AlarmAreaPlanEditViewModel : ComPlanEditViewModel
    {
        /// <summary>
        /// Static for the same reason: it is used in the base constructor call.
        /// </summary>
        private static readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();

        public AlarmAreaPlanEditViewModel(string domainCode, string alarmAreaId)
            : base(PlanManagementBusiness.GetAlarmAreaPlanInfo(domainCode, alarmAreaId), plan => PlanManagementBusiness.SetAlarmAreaPlanInfo(domainCode, alarmAreaId, plan))
        {
        }
    }

    /// <summary>
    /// 备份计划的编辑，可为单次计划
    /// </summary>
    public class BackupPlanEditViewModel : PlanEditViewModel
    {
        private readonly BackupPlanBusiness BackupPlanBusiness = new BackupPlanBusiness();
        private readonly BackupPlanReqEntity BackupPlanReqEntity;

        public BackupPlanEditViewModel(string cameraCode, StorageType storageType)
            : base(PlanTimeType.AllDayPlan, PlanTimeType.DailyPlan, PlanTimeType.WeeklyPlan, PlanTimeType.OncePlan)
        {
            BackupPlanReqEntity = new BackupPlanReqEntity { CameraCode = cameraCode, PlanType = storageType };
            // The current backup plan is read once, when the view model is built.
            BackupPlanInfoEntity planInfo = BackupPlanBusiness.GetBackupPlan(BackupPlanReqEntity).PlanInfo;
            ComPlanViewModel.LoadPlan(planInfo.ScheduleType, planInfo.ExecutePlan);
            // A plan with no one-off part leaves OnceDate null.
            OnceDate = null == planInfo.OneOffInfo ? null : planInfo.OneOffInfo.ExecuteDate;
        }

        protected override List<Appointment> SavePlan(PlanTimeType planType, List<ComPlanInfoEntity> planList, string name)
        {
            DateTime date;
            bool isOnce = PlanTimeType.OncePlan == planType;
            // A once plan with a date not in yyyyMMdd form returns null before anything is
            // written.
            if (isOnce && !DateTime.TryParseExact(OnceDate, "yyyyMMdd", null, DateTimeStyles.None, out date))
            {
                return null;
            }

            var plan = new BackupPlanEntity();
            plan.PlanInfo.ScheduleType = planType;
            plan.PlanInfo.ExecutePlan = planList;
            // One-off info is sent only for once plans; other types send null.
            plan.PlanInfo.OneOffInfo = isOnce ? new OneOffInfoEntity { ExecuteDate = OnceDate } : null;
            BackupPlanBusiness.SetBackupPlan(BackupPlanReqEntity, plan);
            return ShowPlan(planType, planList, name);
        }
    }

    public class CapturePlanEditViewModel : PlanEditViewModel
    {
        private readonly CapturePlanBusiness CapturePlanBusiness = new CapturePlanBusiness();
        private readonly string CameraCode;

        public CapturePlanEditViewModel(string cameraCode)
            : base(PlanTimeType.AllDayPlan, PlanTimeType.DailyPlan, PlanTimeType.WeeklyPlan)
        {
            CameraCode = cameraCode;
            CapturePlanEntity plan = CapturePlanBusiness.GetCapturePlan(cameraCode);
            // The stored integer plan type is cast to PlanTimeType, and the capture entries are
            // converted into ComPlanInfoEntity form for the panels.
            ComPlanViewModel.LoadPlan((PlanTimeType)plan.PlanType, CapturePlanBusiness.CaptureEntityListToRecordPlanEntityList(plan.PlanList));
        }

        protected override List<Appointment> SavePlan(PlanTimeType planType, List<ComPlanInfoEntity> planList, string name)
        {
            var plan = new CapturePlanEntity { PlanType = (int)planType };
            // Each day keeps its Day and TimeList as they are in the capture entity.
            plan.PlanList.AddRange(planList.Select(p => new CapturePlanInfoEntity { Day = p.Day, TimeList = p.TimeList }));
            CapturePlanBusiness.SetCapturePlan(CameraCode, plan);
            return ShowPlan(planType, planList, name);
        }
    }

    /// <summary>
    /// 巡航计划中预置位（Preset）或巡航轨迹（VideoPatrolPlan）部分的编辑，另一部分保留
    /// </summary>
    public class CruisePlanEditViewModel : PlanEditViewModel
    {
        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();
        private readonly string CameraCode;
        private readonly PlanType PlanType;

        public CruisePlanEditViewModel(string cameraCode, PlanType planType)
            : base(PlanTimeType.AllDayPlan, PlanTimeType.DailyPlan, PlanTimeType.WeeklyPlan)
        {
            CameraCode = cameraCode;
            PlanType = planType;
            // Preset loads the camera's presets; any other plan type loads its cruise tracks.
            var tracks = PlanType.Preset == planType ? PlanManagementBusiness.GetPreSetLocationInfo(cameraCode) : PlanManagementBusiness.GetCruiseListInfo(cameraCode);
            // Choices pairs each TrackId with its TrackName.
            Choices = tracks.Select(t => new KeyValuePair<int, string>(t.TrackId, t.TrackName)).ToList();

            CruisePlanEntity cruisePlan = PlanManagementBusiness.GetCruisePlan(cameraCode);
            // Only the part of the cruise plan that matches this view model's type is loaded; the
            // other part stays on the device plan.
            var dayPlanList = PlanManagementBusiness.ExtractPresetOrCruisePlan(planType, cruisePlan.DayPlanInfoList);
            ComPlanViewModel.LoadPlan(cruisePlan.PlanType, dayPlanList.Select(d => new ComPlanInfoEntity { Day = d.Day, TimeList = d.TimeList.ToList<PlanTimeEntity>() }));
            // The initial choice is the first TrackId already in the plan, then the first choice,
            // then 0. For example, with no plan and presets [1 Gate], it is 1.
            SelectedChoice = dayPlanList.SelectMany(d => d.TimeList).Select(t => t.TrackId).Concat(Choices.Select(c => c.Key)).FirstOrDefault();
        }

        protected override List<Appointment> SavePlan(PlanTimeType planType, List<ComPlanInfoEntity> planList, string name)
        {
            // A selection missing from Choices, including any selection when Choices is empty,
            // returns null without saving.
            if (!Choices.Any(c => c.Key == SelectedChoice))
            {
                return null;
            }

            // An all-day plan arrives with an empty list, so one full-day range 000000–235959 with
            // the default Day is added to give the device something to store.
            if (PlanTimeType.AllDayPlan == planType)
            {
                planList.Add(new ComPlanInfoEntity { TimeList = { new PlanTimeEntity { StrStartTime = "000000", StrEndTime = "235959" } } });
            }

            string trackName = Choices.First(c => c.Key == SelectedChoice).Value;
            // Every range takes the single selected track, its name and this view model's plan
            // type.
            var dayPlanList = planList.Select(p => new DayPlanInfoEntity
                {
                    Day = p.Day,
                    TimeList = p.TimeList.Select(t => new CruiseTimeEntity
                        {
                            StrStartTime = t.StrStartTime,
                            StrEndTime = t.StrEndTime,
                            CruiseType = PlanType,
                            TrackId = SelectedChoice,
                            TrackName = trackName
                        }).ToList()
                }).ToList();

            // The plan is read again here, so the other part is kept as it is now on the platform;
            // the new part is then appended after it.
            CruisePlanEntity cruisePlan = PlanManagementBusiness.GetCruisePlan(CameraCode);
            PlanType otherType = PlanType.Preset == PlanType ? PlanType.VideoPatrolPlan : PlanType.Preset;
            cruisePlan.DayPlanInfoList = PlanManagementBusiness.ExtractPresetOrCruisePlan(otherType, cruisePlan.DayPlanInfoList).Concat(dayPlanList).ToList();
            // The time type is set on the whole cruise plan, so it also applies to the part that
            // was kept.
            cruisePlan.PlanType = planType;
            PlanManagementBusiness.SetCruisePlan(cruisePlan);

            var apts = new List<Appointment>();
            // Cruise plans never offer Once, so no date is needed.
            ComPlanViewModel.ShowPtzPlanList(planType, dayPlanList, apts, name, string.Empty);
            return apts;
        }
    }
}
