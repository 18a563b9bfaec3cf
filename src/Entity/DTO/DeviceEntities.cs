/*
 * Plain data classes for devices, device templates with their abilities, cameras, and presets or
 * cruise tracks.
 */
using System.Collections.Generic;
using JALLATIX.CU.Entity.Enums;

namespace JALLATIX.CU.Entity.DTO
{
    /// <summary>
    /// 设备
    /// </summary>
    public class DeviceEntity
    {
        /// <summary>
        /// DevCode and DomainCode together form the "DevCode#DomainCode" code that
        /// DeviceManageBusiness.GetMainDeviceDetail matches against.
        /// </summary>
        public string DevCode { get; set; }

        public string DomainCode { get; set; }

        public string ParentCode { get; set; }

        public string DevModelType { get; set; }

        public string DevProtocolType { get; set; }
    }

    /// <summary>
    /// 设备模板
    /// </summary>
    public class DeviceDetail
    {
        public string DevModelType { get; set; }

        public string DevProtocolType { get; set; }

        /// <summary>
        /// Templates are found by DevModelType, optionally together with DevProtocolType, through
        /// DeviceTemplateBusiness.
        /// </summary>
        public DeviceAblitiesEntity DeviceAblities { get; set; }
    }

    /// <summary>
    /// 设备能力
    /// </summary>
    public class DeviceAblitiesEntity
    {
        /// <summary>
        /// Reads as Irrelevant, the zero value of DeviceAblitiesType, when not set.
        /// </summary>
        public DeviceAblitiesType IsSupportPuRecordPlan { get; set; }
    }

    /// <summary>
    /// 摄像机
    /// </summary>
    public class CameraEntity
    {
        public string CameraID { get; set; }

        public string CameraName { get; set; }

        public string DevCode { get; set; }

        public string DomainCode { get; set; }

        public string DevModelType { get; set; }

        public CameraType CameraType { get; set; }

        public bool IsOnline { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so it can be read without a null check unless
        /// someone sets it to null.
        /// </summary>
        public List<string> StreamList { get; set; } = new List<string>();
    }

    /// <summary>
    /// 预置位或巡航轨迹
    /// </summary>
    public class TrackInfoEntity
    {
        /// <summary>
        /// MapTrackIdWithName matches this against CruiseTimeEntity.TrackId to find TrackName.
        /// </summary>
        public int TrackId { get; set; }

        public string TrackName { get; set; }
    }
}
