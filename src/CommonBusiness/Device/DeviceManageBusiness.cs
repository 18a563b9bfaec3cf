/*
 * Looks up devices and cameras in the lists that IvsPlatform keeps under the keys "Devices" and
 * "Cameras".
 */
using System.Collections.Generic;
using System.Linq;
using IVS.Platform;
using JALLATIX.CU.Entity.DTO;

namespace JALLATIX.CU.CommonBusiness.Device
{
    /// <summary>
    /// 设备管理业务
    /// </summary>
    public class DeviceManageBusiness
    {
        /// <summary>
        /// 获取设备详情
        /// </summary>
        /// <param name="devCode">设备编码#域编码</param>
        /// <param name="domainCode">域编码</param>
        /// <returns>设备，不存在时为null</returns>
        public DeviceEntity GetMainDeviceDetail(string devCode, string domainCode)
        {
            // A device matches when its DomainCode equals domainCode and its DevCode#DomainCode
            // equals devCode. For device D1 in domain A, devCode must be "D1#A" and domainCode
            // "A". Only the first match is returned.
            return IvsPlatform.Get<List<DeviceEntity>>("Devices")
                .FirstOrDefault(d => d.DomainCode == domainCode && string.Format("{0}#{1}", d.DevCode, d.DomainCode) == devCode);
        }

        /// <summary>
        /// 获取摄像机列表
        /// </summary>
        public List<CameraEntity> GetCameraList()
        {
            return IvsPlatform.Get<List<CameraEntity>>("Cameras");
        }
    }
}
