/*
 * Data classes for an alarm area and its domain; Domain starts as an empty DomainEntity, not null.
 */
namespace JALLATIX.CU.Entity.FaultArea
{
    /// <summary>
    /// 报警区域（防区）
    /// </summary>
    public class AlarmAreaEntity
    {
        public string AlarmAreaID { get; set; }

        public string AlarmAreaName { get; set; }

        public DomainEntity Domain { get; set; } = new DomainEntity();
    }

    public class DomainEntity
    {
        public string DomainCode { get; set; }
    }
}
