/*
 * Finds device templates by model, or by model and protocol, in the list IvsPlatform keeps under
 * "DeviceTemplates". Callers can share one instance through Instance.
 */
using System.Collections.Generic;
using System.Linq;
using IVS.Platform;
using JALLATIX.CU.Entity.DTO;

namespace JALLATIX.CU.CommonBusiness.Device
{
    /// <summary>
    /// 设备模板业务
    /// </summary>
    public class DeviceTemplateBusiness
    {
        public static readonly DeviceTemplateBusiness Instance = new DeviceTemplateBusiness();

        /// <summary>
        /// 按设备型号获取设备模板，不存在时为null
        /// </summary>
        public DeviceDetail GetMainDevice(string devModelType)
        {
            // The protocol is ignored here, so when several templates share one model, the first
            // one in the list wins.
            return IvsPlatform.Get<List<DeviceDetail>>("DeviceTemplates").FirstOrDefault(d => d.DevModelType == devModelType);
        }

        /// <summary>
        /// 按设备型号和协议类型获取设备模板，不存在时为null
        /// </summary>
        public DeviceDetail GetMainDevice(string devModelType, string devProtocolType)
        {
            // Both fields must match exactly, and string equality here is case-sensitive.
            return IvsPlatform.Get<List<DeviceDetail>>("DeviceTemplates")
                .FirstOrDefault(d => d.DevModelType == devModelType && d.DevProtocolType == devProtocolType);
        }
    }
}
