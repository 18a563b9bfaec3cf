/*
 * Moves a plan between its stored form and the editing panels, and turns it into DevExpress
 * appointments. The stored form is a time type plus per-day lists of hhmmss ranges. LoadPlan fills
 * the day or week panels, and GetPlanList reads them back with validation. ShowPlanList and
 * ShowPtzPlanList build appointments through CreateAppointment, which sets recurrence by time
 * type. DayTimePlanViewModel and WeekTimePlanViewModel must be assigned before LoadPlan or
 * GetPlanList uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.EIVS.CoreService.Extensions;
using JALLATIX.EIVS.CoreService.Utils;

namespace JALLATIX.CU.Common.ViewModel
{
    /// <summary>
    /// 计划视图模型：编辑计划的时间类型和时间段，把计划转为日程
    /// </summary>
    public class ComPlanViewModel : IVSViewModelBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="isShowOnly">只用于显示，不可编辑</param>
        /// <param name="planTimeTypes">可选的计划时间类型</param>
        public ComPlanViewModel(bool isShowOnly, params PlanTimeType[] planTimeTypes)
        {
            IsEditable = !isShowOnly;
            // If planTimeTypes is null, an empty array is used instead.
            PlanTimeTypeSource = new EnumDataSource<PlanTimeType>(planTimeTypes ?? new PlanTimeType[0], true);
        }

        public bool IsEditable { get; private set; }

        public EnumDataSource<PlanTimeType> PlanTimeTypeSource { get; private set; }

        public PlanTimeType PlanTimeType { get; set; }

        public DayTimePlanViewModel DayTimePlanViewModel { get; set; }

        public WeekTimePlanViewModel WeekTimePlanViewModel { get; set; }

        /// <summary>
        /// 加载计划到编辑的时间段，没有计划时选第一个可选类型
        /// </summary>
        public void LoadPlan(PlanTimeType planType, IEnumerable<ComPlanInfoEntity> planList)
        {
            // A stored NoPlan turns into the first offered type, so the editor always starts on a
            // concrete type.
            PlanTimeType = PlanTimeType.NoPlan == planType ? PlanTimeTypeSource[0].Key : planType;
            foreach (ComPlanInfoEntity plan in planList)
            {
                // Panels are chosen by the planType argument. For a weekly plan, each entry fills
                // Days[(int)plan.Day]. For any other type, every entry writes the single Day
                // panel, and because SetTimeList replaces the text, the last entry wins.
                var panel = PlanTimeType.WeeklyPlan == planType ? WeekTimePlanViewModel.Days[(int)plan.Day] : DayTimePlanViewModel.Day;
                panel.SetTimeList(plan.TimeList);
            }
        }

        /// <summary>
        /// 取编辑的计划，有非法时间段或没有时间段（全天计划除外）时为null
        /// </summary>
        public List<ComPlanInfoEntity> GetPlanList()
        {
            var planList = new List<ComPlanInfoEntity>();
            switch (PlanTimeType)
            {
                // An all-day plan returns an empty list at once, skipping the empty check below,
                // so it is valid with no ranges.
                case PlanTimeType.AllDayPlan:
                    return planList;
                case PlanTimeType.DailyPlan:
                case PlanTimeType.OncePlan:
                    planList.Add(new ComPlanInfoEntity { TimeList = DayTimePlanViewModel.Day.GetTimeList() });
                    break;
                case PlanTimeType.WeeklyPlan:
                    // A weekly plan yields one entry per DayType value, including days with no
                    // ranges; those are dropped below.
                    planList.AddRange(Enum.GetValues(typeof(DayType)).Cast<DayType>()
                        .Select(day => new ComPlanInfoEntity { Day = day, TimeList = WeekTimePlanViewModel.Days[(int)day].GetTimeList() }));
                    break;
            }

            // Returns null if any panel has bad text, or if every panel is empty. For example, a
            // weekly plan with only "08:00-12:00" on one day has a total count of 1 and passes,
            // and the removal below leaves one entry.
            if (planList.Any(p => null == p.TimeList) || 0 == planList.Sum(p => p.TimeList.Count))
            {
                return null;
            }

            planList.RemoveAll(p => 0 == p.TimeList.Count);
            return planList;
        }

        /// <summary>
        /// 计划转为日程：全天、每日（每日重复）、每周（在该天每周重复）、单次（指定日期yyyyMMdd）
        /// </summary>
        public void ShowPlanList(PlanTimeType planType, List<ComPlanInfoEntity> planList, List<Appointment> apts, string subject, string onceDate)
        {
            // An all-day plan becomes a single appointment with no time. Day is passed but
            // ignored, because only weekly plans use it.
            if (PlanTimeType.AllDayPlan == planType)
            {
                apts.Add(CreateAppointment(planType, DayType.Sunday, null, subject, onceDate));
                return;
            }

            foreach (ComPlanInfoEntity plan in planList)
            {
                apts.AddRange(plan.TimeList.Select(t => CreateAppointment(planType, plan.Day, t, subject, onceDate)));
            }
        }

        /// <summary>
        /// 巡航计划转为日程，主题后附预置位或巡航轨迹名称
        /// </summary>
        public void ShowPtzPlanList(PlanTimeType planType, List<DayPlanInfoEntity> planList, List<Appointment> apts, string subject, string onceDate)
        {
            foreach (DayPlanInfoEntity plan in planList)
            {
                // The subject gets the range's track name in brackets; for example, "Gate Dome"
                // with track "Perimeter" gives "Gate Dome(Perimeter)".
                apts.AddRange(plan.TimeList.Select(t => CreateAppointment(planType, plan.Day, t, string.Format("{0}({1})", subject, t.TrackName), onceDate)));
            }
        }

        private static Appointment CreateAppointment(PlanTimeType planType, DayType day, PlanTimeEntity time, string subject, string onceDate)
        {
            bool isOnce = PlanTimeType.OncePlan == planType;
            // Only a once plan uses onceDate, parsed exactly as yyyyMMdd; the other types are
            // anchored on today.
            DateTime date = isOnce ? DateTime.ParseExact(onceDate, "yyyyMMdd", null) : DateTime.Today;
            // A null time makes a whole-day appointment from date to the next midnight. Otherwise,
            // hhmmss strings are added to date; for example, "083000" gives 08:30:00.
            var apt = new Appointment(isOnce ? AppointmentType.Normal : AppointmentType.Pattern)
                {
                    Subject = subject,
                    Location = planType.FindResource(true),
                    AllDay = null == time,
                    Start = null == time ? date : date.Add(TimeSpan.ParseExact(time.StrStartTime, "hhmmss", null)),
                    End = null == time ? date.AddDays(1) : date.Add(TimeSpan.ParseExact(time.StrEndTime, "hhmmss", null))
                };
            // A once appointment is a Normal appointment with no recurrence.
            if (isOnce)
            {
                return apt;
            }

            // The recurrence starts at the first appointment, has no end date and repeats every 1
            // day by default.
            apt.RecurrenceInfo.Start = apt.Start;
            apt.RecurrenceInfo.Range = RecurrenceRange.NoEndDate;
            apt.RecurrenceInfo.Periodicity = 1;
            apt.RecurrenceInfo.Type = RecurrenceType.Daily;
            if (PlanTimeType.WeeklyPlan == planType)
            {
                apt.RecurrenceInfo.Type = RecurrenceType.Weekly;
                // Weekly plans keep only the WeekDays bit 1 << (int)day; for example, a day value
                // of 1 sets bit value 2.
                apt.RecurrenceInfo.WeekDays = (WeekDays)(1 << (int)day);
            }

            return apt;
        }
    }
}
