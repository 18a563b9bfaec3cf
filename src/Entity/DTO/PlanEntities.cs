/*
 * Data classes for record, alarm-area, sequence, backup, capture and cruise plans. Most share one
 * shape: a time type plus per-day lists of time spans. List properties start empty rather than
 * null. CruiseTimeEntity extends PlanTimeEntity with the preset or track that a span uses.
 */
using System.Collections.Generic;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;

namespace JALLATIX.CU.Entity.DTO
{
    /// <summary>
    /// 一天的计划时间段
    /// </summary>
    public class ComPlanInfoEntity
    {
        public DayType Day { get; set; }

        public List<PlanTimeEntity> TimeList { get; set; } = new List<PlanTimeEntity>();
    }

    /// <summary>
    /// 计划：时间类型和各天的时间段（录像计划、轮巡计划）
    /// </summary>
    public class ComPlanEntity
    {
        /// <summary>
        /// Reads as NoPlan, the zero value of PlanTimeType, on a new plan.
        /// </summary>
        public PlanTimeType PlanType { get; set; }

        public List<ComPlanInfoEntity> PlanList { get; set; } = new List<ComPlanInfoEntity>();
    }

    /// <summary>
    /// 报警区域布防计划
    /// </summary>
    public class AlarmAreaPlanEntity : ComPlanEntity
    {
    }

    public class BackupPlanReqEntity
    {
        public string CameraCode { get; set; }

        public StorageType PlanType { get; set; }
    }

    /// <summary>
    /// Adds nothing to BackupPlanReqEntity, so delete requests build the same key as get and set.
    /// </summary>
    public class BackupPlanDelReqEntity : BackupPlanReqEntity
    {
    }

    /// <summary>
    /// 备份计划
    /// </summary>
    public class BackupPlanEntity
    {
        public BackupPlanInfoEntity PlanInfo { get; set; } = new BackupPlanInfoEntity();
    }

    public class BackupPlanInfoEntity
    {
        public PlanTimeType ScheduleType { get; set; }

        public List<ComPlanInfoEntity> ExecutePlan { get; set; } = new List<ComPlanInfoEntity>();

        /// <summary>
        /// Has no initializer, so it is null on a new object, unlike ExecutePlan.
        /// </summary>
        public OneOffInfoEntity OneOffInfo { get; set; }
    }

    /// <summary>
    /// 单次备份的执行日期（yyyyMMdd）
    /// </summary>
    public class OneOffInfoEntity
    {
        public string ExecuteDate { get; set; }
    }

    /// <summary>
    /// 抓拍计划
    /// </summary>
    public class CapturePlanEntity
    {
        /// <summary>
        /// This is an int here, unlike the PlanTimeType used by the other plans.
        /// CapturePlanBusiness converts only PlanList entries.
        /// </summary>
        public int PlanType { get; set; }

        public List<CapturePlanInfoEntity> PlanList { get; set; } = new List<CapturePlanInfoEntity>();
    }

    /// <summary>
    /// Has the same shape as ComPlanInfoEntity, which CapturePlanBusiness converts it into.
    /// </summary>
    public class CapturePlanInfoEntity
    {
        public DayType Day { get; set; }

        public List<PlanTimeEntity> TimeList { get; set; } = new List<PlanTimeEntity>();
    }

    /// <summary>
    /// 巡航计划：预置位和巡航轨迹两部分共用一个计划
    /// </summary>
    public class CruisePlanEntity
    {
        /// <summary>
        /// Set by PlanManagementBusiness.GetCruisePlan and used as the key by SetCruisePlan.
        /// </summary>
        public string CameraCode { get; set; }

        public PlanTimeType PlanType { get; set; }

        public List<DayPlanInfoEntity> DayPlanInfoList { get; set; } = new List<DayPlanInfoEntity>();
    }

    public class DayPlanInfoEntity
    {
        public DayType Day { get; set; }

        public List<CruiseTimeEntity> TimeList { get; set; } = new List<CruiseTimeEntity>();
    }

    /// <summary>
    /// 巡航时间段：类型为Preset（预置位）或VideoPatrolPlan（巡航轨迹）
    /// </summary>
    public class CruiseTimeEntity : PlanTimeEntity
    {
        /// <summary>
        /// ExtractPresetOrCruisePlan filters on this value, and MapTrackIdWithName uses it to
        /// choose between presets and tracks.
        /// </summary>
        public PlanType CruiseType { get; set; }

        public int TrackId { get; set; }

        /// <summary>
        /// Filled by MapTrackIdWithName, which falls back to the id as text when no track matches.
        /// </summary>
        public string TrackName { get; set; }
    }
}
