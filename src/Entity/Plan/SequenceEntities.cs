/*
 * Data for a camera sequence and a TV wall; TvWallId is the number used in sequence plan keys.
 */
namespace JALLATIX.CU.Entity.Plan
{
    /// <summary>
    /// 摄像机轮巡序列
    /// </summary>
    public class SequenceEntity
    {
        public string SequenceID { get; set; }

        public string SequenceName { get; set; }
    }

    /// <summary>
    /// 电视墙
    /// </summary>
    public class TvWallEntity
    {
        public int TvWallId { get; set; }

        public string TvWallName { get; set; }
    }
}
