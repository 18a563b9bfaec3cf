/*
 * Keeps one record plan per camera and storage type in IvsPlatform; get, set and delete all go
 * through Key.
 */
using System.Collections.Generic;
using IVS.Platform;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;

namespace JALLATIX.CU.CommonBusiness.Plan
{
    /// <summary>
    /// 录像计划业务
    /// </summary>
    public class RecordPlanBusiness
    {
        public ComPlanEntity GetRecordPlan(string cameraCode, StorageType storageType)
        {
            return IvsPlatform.Get<ComPlanEntity>(Key(cameraCode, storageType));
        }

        public void SetRecordPlan(string cameraCode, StorageType storageType, ComPlanEntity plan)
        {
            IvsPlatform.Set(Key(cameraCode, storageType), plan);
        }

        public void DelRecordPlan(List<string> cameraCodes, StorageType storageType)
        {
            // Each code gets one delete. An empty list deletes nothing, and a repeated code
            // deletes the same key again.
            foreach (string cameraCode in cameraCodes)
            {
                IvsPlatform.Delete(Key(cameraCode, storageType));
            }
        }

        private static string Key(string cameraCode, StorageType storageType)
        {
            // The storage type is written as its number, e.g. "RecordPlan|C1|0" for PlatStorage or
            // its alias ManualAlarmingRecorded.
            return string.Format("RecordPlan|{0}|{1}", cameraCode, (int)storageType);
        }
    }
}
