/*
 * Reads and writes alarm-area, cruise and sequence switch plans in IvsPlatform, each under a
 * string key built from its owner. It also supplies the lists needed to edit them: alarm areas,
 * presets, cruise tracks, sequences and TV walls. A cruise plan holds both preset and track time
 * spans. ExtractPresetOrCruisePlan splits out one kind, and MapTrackIdWithName fills in display
 * names from the preset and track lists.
 */
using System.Collections.Generic;
using System.Linq;
using IVS.Platform;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.CU.Entity.FaultArea;
using JALLATIX.CU.Entity.Plan;

namespace JALLATIX.CU.CommonBusiness.Plan
{
    /// <summary>
    /// 计划管理业务：报警区域计划、巡航计划、轮巡计划
    /// </summary>
    public class PlanManagementBusiness
    {
        public List<AlarmAreaEntity> GetAlarmAreaList()
        {
            return IvsPlatform.Get<List<AlarmAreaEntity>>("AlarmAreas");
        }

        public AlarmAreaPlanEntity GetAlarmAreaPlanInfo(string domainCode, string alarmAreaId)
        {
            // Get, Set and Del use the same key, e.g. "AlarmAreaPlan|D1|A7" for area A7 in domain
            // D1.
            return IvsPlatform.Get<AlarmAreaPlanEntity>(string.Format("AlarmAreaPlan|{0}|{1}", domainCode, alarmAreaId));
        }

        public void SetAlarmAreaPlanInfo(string domainCode, string alarmAreaId, ComPlanEntity plan)
        {
            IvsPlatform.Set(string.Format("AlarmAreaPlan|{0}|{1}", domainCode, alarmAreaId), plan);
        }

        public void DelAlarmAreaPlanInfo(string domainCode, string alarmAreaId)
        {
            IvsPlatform.Delete(string.Format("AlarmAreaPlan|{0}|{1}", domainCode, alarmAreaId));
        }

        /// <summary>
        /// 获取摄像机的预置位
        /// </summary>
        public List<TrackInfoEntity> GetPreSetLocationInfo(string cameraCode)
        {
            return IvsPlatform.Get<List<TrackInfoEntity>>("Presets|" + cameraCode);
        }

        /// <summary>
        /// 获取摄像机的巡航轨迹
        /// </summary>
        public List<TrackInfoEntity> GetCruiseListInfo(string cameraCode)
        {
            return IvsPlatform.Get<List<TrackInfoEntity>>("CruiseTracks|" + cameraCode);
        }

        public CruisePlanEntity GetCruisePlan(string cameraCode)
        {
            // The requested camera code is written into the plan that was read, so SetCruisePlan
            // later stores it under the same key.
            var cruisePlan = IvsPlatform.Get<CruisePlanEntity>("CruisePlan|" + cameraCode);
            cruisePlan.CameraCode = cameraCode;
            return cruisePlan;
        }

        public void SetCruisePlan(CruisePlanEntity cruisePlan)
        {
            IvsPlatform.Set("CruisePlan|" + cruisePlan.CameraCode, cruisePlan);
        }

        /// <summary>
        /// 按预置位和巡航轨迹的编号填写时间段的名称
        /// </summary>
        public void MapTrackIdWithName(List<DayPlanInfoEntity> dayPlanInfoList, List<TrackInfoEntity> presets, List<TrackInfoEntity> cruiseTracks)
        {
            // The time spans of all days are handled in one pass and named in place on the given
            // objects.
            foreach (CruiseTimeEntity time in dayPlanInfoList.SelectMany(d => d.TimeList))
            {
                // Only Preset spans are looked up among the presets; any other CruiseType is
                // looked up among the cruise tracks. When ids repeat, the first track with the
                // same id wins.
                var track = (PlanType.Preset == time.CruiseType ? presets : cruiseTracks).FirstOrDefault(t => t.TrackId == time.TrackId);
                // Without a match, the id itself becomes the name, e.g. TrackId 3 gives "3".
                time.TrackName = null == track ? time.TrackId.ToString() : track.TrackName;
            }
        }

        /// <summary>
        /// 取出巡航计划中预置位（Preset）或巡航轨迹（VideoPatrolPlan）部分
        /// </summary>
        public List<DayPlanInfoEntity> ExtractPresetOrCruisePlan(PlanType planType, List<DayPlanInfoEntity> dayPlanInfoList)
        {
            // Each day is rebuilt with only the spans of planType, and days left empty are
            // dropped. For example, Monday with one Preset and one VideoPatrolPlan span gives
            // Monday with only the Preset span when planType is Preset. The span objects are
            // shared with the input, not copied. Aliases compare equal, so GuardCruise selects the
            // same spans as Preset.
            return dayPlanInfoList
                .Select(d => new DayPlanInfoEntity { Day = d.Day, TimeList = d.TimeList.Where(t => t.CruiseType == planType).ToList() })
                .Where(d => 0 < d.TimeList.Count)
                .ToList();
        }

        public List<SequenceEntity> GetSequenceList()
        {
            return IvsPlatform.Get<List<SequenceEntity>>("Sequences");
        }

        public List<TvWallEntity> GetTvWallList()
        {
            return IvsPlatform.Get<List<TvWallEntity>>("TvWalls");
        }

        /// <summary>
        /// 获取轮巡序列的切换计划，电视墙编号为0时是本地切换计划
        /// </summary>
        public ComPlanEntity GetSequencePlan(string sequenceId, int tvWallId)
        {
            // Plans of one sequence are kept apart by wall id, e.g. "SequencePlan|S1|0" for the
            // local plan and "SequencePlan|S1|5" for wall 5.
            return IvsPlatform.Get<ComPlanEntity>(string.Format("SequencePlan|{0}|{1}", sequenceId, tvWallId));
        }

        public void SetSequencePlan(string sequenceId, int tvWallId, ComPlanEntity plan)
        {
            IvsPlatform.Set(string.Format("SequencePlan|{0}|{1}", sequenceId, tvWallId), plan);
        }

        public void DelSequencePlan(string sequenceId, int tvWallId)
        {
            IvsPlatform.Delete(string.Format("SequencePlan|{0}|{1}", sequenceId, tvWallId));
        }
    }
}
