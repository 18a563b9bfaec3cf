/*
 * Data classes for analysis plans: time spans, week days, one-time plans, the plan itself,
 * plan-name list entries, and the nested task that AnalysisPlanBusiness stores.
 */
using System.Collections.Generic;
using JALLATIX.CU.Entity.Enums;

namespace JALLATIX.CU.Entity.DTO.MA
{
    /// <summary>
    /// 时间段（HHmmss）
    /// </summary>
    public class PlanTimeEntity
    {
        /// <summary>
        /// E.g. StrStartTime "083000" with StrEndTime "173000" covers 08:30 to 17:30.
        /// </summary>
        public string StrStartTime { get; set; }

        public string StrEndTime { get; set; }
    }

    public class WeekDayEntity
    {
        public DayType Week { get; set; }

        public List<PlanTimeEntity> WeekPlanTimeList { get; set; } = new List<PlanTimeEntity>();
    }

    /// <summary>
    /// 单次计划：日期yyyyMMdd，时间HHmmss
    /// </summary>
    public class OneTimePlanEntity
    {
        public string StartDay { get; set; }

        public string StartTime { get; set; }

        public string StopDay { get; set; }

        public string EndTime { get; set; }
    }

    /// <summary>
    /// 智能分析计划
    /// </summary>
    public class PlanInfoEntity
    {
        public string PlanId { get; set; }

        public string PlanName { get; set; }

        public PlanPeriodType PeriodType { get; set; }

        public OneTimePlanEntity OneTimePlan { get; set; }

        /// <summary>
        /// DayPlan, WeekPlan and OneTimePlan have no initializer, so they are null on a new
        /// PlanInfoEntity, unlike WeekDayEntity.WeekPlanTimeList.
        /// </summary>
        public List<PlanTimeEntity> DayPlan { get; set; }

        public List<WeekDayEntity> WeekPlan { get; set; }
    }

    /// <summary>
    /// Holds only the id and name of a plan, as listed by AnalysisPlanBusiness.GetPlanInfoList.
    /// </summary>
    public class PlanNameInfoEntity
    {
        public string PlanId { get; set; }

        public string PlanName { get; set; }
    }

    /// <summary>
    /// 智能分析任务
    /// </summary>
    public class AnalysisTaskEntity
    {
        /// <summary>
        /// TaskInfo and its PlanElement are created with the object, so task.TaskInfo.PlanElement
        /// can be assigned right away. PlanInfo stays null until it is set.
        /// </summary>
        public TaskInfoEntity TaskInfo { get; set; } = new TaskInfoEntity();
    }

    public class TaskInfoEntity
    {
        public PlanElementEntity PlanElement { get; set; } = new PlanElementEntity();
    }

    public class PlanElementEntity
    {
        public string RuleGroupId { get; set; }

        public PlanInfoEntity PlanInfo { get; set; }
    }
}
