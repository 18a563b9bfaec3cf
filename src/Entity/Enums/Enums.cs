/*
 * Enumerations for plans, storage, cameras, devices, analysis rules, week days and role
 * operations. Several of them give one value more than one name. Such names compare equal and
 * produce the same number in the stored keys.
 */
namespace JALLATIX.CU.Entity.Enums
{
    /// <summary>
    /// 计划类型：每个值只声明一次，其他名称为别名
    /// </summary>
    public enum PlanType
    {
        /// <summary>
        /// Aliases are interchangeable: PlanType.Alarm == PlanType.PlatRecordPlan is true. ToString
        /// on an aliased value may return any of its names, which affects log text such as that
        /// written by SequencePlanScheduleViewModel.
        /// </summary>
        NoPlan = -1,
        Unknown = NoPlan,
        Close = NoPlan,
        PlatRecordPlan = 0,
        CameraRecordPlanTypePlatform = PlatRecordPlan,
        Alarm = PlatRecordPlan,
        PUOrDCGRecordPlan = 1,
        CameraRecordPlanTypeEnvs = PUOrDCGRecordPlan,
        RealTimeAlarm = PUOrDCGRecordPlan,
        PlatBackupPlan = 2,
        CameraRecordPlanTypeSnapPlatform = PlatBackupPlan,
        BackupPatrol = PlatBackupPlan,
        PUOrDCGBackupPlan = 3,
        CameraRecordPlanTypeSnapEnvs = PUOrDCGBackupPlan,
        BackupAlarm = PUOrDCGBackupPlan,
        CapturePlan = 4,
        Capture = CapturePlan,
        IntelliAnalysisPlan = 5,
        CameraGuardPlan = IntelliAnalysisPlan,
        LineCrossSet = IntelliAnalysisPlan,
        Preset = 6,
        CameraRecordPlanType = Preset,
        GuardCruise = Preset,
        VideoPatrolPlan = 7,
        CameraPatrolPlan = VideoPatrolPlan,
        OtherCruise = VideoPatrolPlan,
        OtherTypePlan = 8,
        CameraChangePlanType = 9,
        TVASequencePlanType = 10
    }

    /// <summary>
    /// 计划时间类型
    /// </summary>
    public enum PlanTimeType
    {
        /// <summary>
        /// NoPlan is 0, so a PlanTimeType field that is left unset reads as NoPlan.
        /// </summary>
        NoPlan,
        AllDayPlan,
        DailyPlan,
        WeeklyPlan,
        OncePlan
    }

    /// <summary>
    /// 存储位置
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// The number goes into the record and backup plan keys, so PlatStorage and
        /// ManualAlarmingRecorded give the same key.
        /// </summary>
        PlatStorage = 0,
        ManualAlarmingRecorded = PlatStorage,
        PUStorage = 1,
        RealTimeAlarmingRecorded = PUStorage
    }

    public enum CameraType
    {
        fix,
        dome,
        domexynt
    }

    /// <summary>
    /// 设备能力支持情况
    /// </summary>
    public enum DeviceAblitiesType
    {
        Irrelevant,
        Disable,
        Enable
    }

    public enum VideoType
    {
        VideoSource
    }

    /// <summary>
    /// 智能分析规则类型
    /// </summary>
    public enum RuleType
    {
        BehaviourAnalysis,
        FaceIndentify,
        VideoQuality
    }

    public enum PlanPeriodType
    {
        Once,
        Daily,
        Weekly
    }

    /// <summary>
    /// 星期，与DayOfWeek同值
    /// </summary>
    public enum DayType
    {
        /// <summary>
        /// The shared numbering lets (DayType)date.DayOfWeek convert directly, e.g. Monday is 1.
        /// </summary>
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}

namespace JALLATIX.CU.Entity.Enums.User
{
    /// <summary>
    /// 角色操作权限
    /// </summary>
    public enum RoleOperationCode
    {
        /// <summary>
        /// OR_MANAGER_RECORD and VideoControl are both 2, and OR_PTZ and PatrolControl are both 3.
        /// </summary>
        OR_MANAGER_ALARM = 0,
        OR_REALPLAY = 1,
        OR_MANAGER_RECORD = 2,
        VideoControl = OR_MANAGER_RECORD,
        OR_PTZ = 3,
        PatrolControl = OR_PTZ,
        SnapControl = 4
    }
}
