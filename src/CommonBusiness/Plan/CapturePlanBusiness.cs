/*
 * Stores one capture plan per camera in IvsPlatform under "CapturePlan|" plus the camera code. It
 * also converts the plan's day entries into ComPlanInfoEntity so they can be shown and edited like
 * record plans.
 */
using System.Collections.Generic;
using System.Linq;
using IVS.Platform;
using JALLATIX.CU.Entity.DTO;

namespace JALLATIX.CU.CommonBusiness.Plan
{
    /// <summary>
    /// 抓拍计划业务
    /// </summary>
    public class CapturePlanBusiness
    {
        public CapturePlanEntity GetCapturePlan(string cameraCode)
        {
            return IvsPlatform.Get<CapturePlanEntity>("CapturePlan|" + cameraCode);
        }

        public void SetCapturePlan(string cameraCode, CapturePlanEntity plan)
        {
            IvsPlatform.Set("CapturePlan|" + cameraCode, plan);
        }

        public void DelCapturePlan(string cameraCode)
        {
            IvsPlatform.Delete("CapturePlan|" + cameraCode);
        }

        /// <summary>
        /// 抓拍计划时间转为录像计划时间，以便统一显示和编辑
        /// </summary>
        public List<ComPlanInfoEntity> CaptureEntityListToRecordPlanEntityList(List<CapturePlanInfoEntity> planList)
        {
            // Day is copied, but TimeList is the same list object, so editing the converted
            // entry's times also changes the capture plan. An empty input gives an empty list.
            return planList.Select(p => new ComPlanInfoEntity { Day = p.Day, TimeList = p.TimeList }).ToList();
        }
    }
}
