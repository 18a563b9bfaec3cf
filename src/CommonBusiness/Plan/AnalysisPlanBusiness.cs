/*
 * Reads and writes analysis plans in IvsPlatform by string keys. It keeps plan name lists per
 * camera, video type and rule type, and one task per plan id; UpdateLivePlanInfo writes the task
 * that GetCameraPlanByTaskReq reads back.
 */
using System.Collections.Generic;
using IVS.Platform;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;

namespace JALLATIX.CU.CommonBusiness.Plan
{
    /// <summary>
    /// 智能分析计划业务
    /// </summary>
    public static class AnalysisPlanBusiness
    {
        /// <summary>
        /// 获取摄像机某类规则的计划名称列表
        /// </summary>
        public static List<PlanNameInfoEntity> GetPlanInfoList(string cameraCode, VideoType videoType, RuleType ruleType)
        {
            // Enums are formatted by name, e.g. "AnalysisPlans|C1|VideoSource|FaceIndentify".
            return IvsPlatform.Get<List<PlanNameInfoEntity>>(string.Format("AnalysisPlans|{0}|{1}|{2}", cameraCode, videoType, ruleType));
        }

        public static AnalysisTaskEntity GetCameraPlanByTaskReq(string planId)
        {
            return IvsPlatform.Get<AnalysisTaskEntity>("AnalysisTask|" + planId);
        }

        /// <summary>
        /// 更新摄像机的智能分析计划
        /// </summary>
        public static void UpdateLivePlanInfo(List<CameraEntity> cameras, PlanInfoEntity planInfo, string ruleGroupId)
        {
            // A new AnalysisTaskEntity already has TaskInfo and PlanElement, so the nested
            // assignments need no null checks. The stored task replaces any earlier task for this
            // PlanId.
            var task = new AnalysisTaskEntity();
            task.TaskInfo.PlanElement.PlanInfo = planInfo;
            task.TaskInfo.PlanElement.RuleGroupId = ruleGroupId;
            IvsPlatform.Set("AnalysisTask|" + planInfo.PlanId, task);
        }
    }
}
