/*
 * Gets, sets and deletes one backup plan per camera and storage type in IvsPlatform, with all
 * three going through the same key.
 */
using IVS.Platform;
using JALLATIX.CU.Entity.DTO;

namespace JALLATIX.CU.CommonBusiness.Plan
{
    /// <summary>
    /// 备份计划业务
    /// </summary>
    public class BackupPlanBusiness
    {
        public BackupPlanEntity GetBackupPlan(BackupPlanReqEntity req)
        {
            return IvsPlatform.Get<BackupPlanEntity>(Key(req));
        }

        public void SetBackupPlan(BackupPlanReqEntity req, BackupPlanEntity plan)
        {
            IvsPlatform.Set(Key(req), plan);
        }

        public void DelBackupPlan(BackupPlanDelReqEntity req)
        {
            IvsPlatform.Delete(Key(req));
        }

        private static string Key(BackupPlanReqEntity req)
        {
            // The storage type is written as its number, so aliases share a key: PUStorage and
            // RealTimeAlarmingRecorded both give "BackupPlan|C1|1" for camera C1.
            return string.Format("BackupPlan|{0}|{1}", req.CameraCode, (int)req.PlanType);
        }
    }
}
