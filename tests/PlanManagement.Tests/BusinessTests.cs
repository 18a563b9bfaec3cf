using System.Collections.Generic;
using System.Linq;
using IVS.Platform;
using JALLATIX.CU.CommonBusiness.Device;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;
using Xunit;

namespace PlanManagement.Tests
{
    public class BusinessTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this object is never shared between tests.
        /// The platform store is static, though, so each test works on its own keys.
        /// </summary>
        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();

        /// <summary>
        /// Every entry runs from 08:00 to 09:00 and keeps times as HHmmss text. The other test
        /// classes reuse this helper.
        /// </summary>
        internal static CruiseTimeEntity Cruise(PlanType type, int trackId)
        {
            return new CruiseTimeEntity { StrStartTime = "080000", StrEndTime = "090000", CruiseType = type, TrackId = trackId };
        }

        [Fact]
        public void ExtractPresetOrCruisePlan_KeepsOnlyThatPartAndDropsEmptyDays()
        {
            var days = new List<DayPlanInfoEntity>
                {
                    new DayPlanInfoEntity { Day = DayType.Monday, TimeList = { Cruise(PlanType.Preset, 1), Cruise(PlanType.VideoPatrolPlan, 2) } },
                    new DayPlanInfoEntity { Day = DayType.Tuesday, TimeList = { Cruise(PlanType.Preset, 3) } }
                };

            // CameraPatrolPlan keeps only the VideoPatrolPlan entries and GuardCruise only the
            // Preset ones. Tuesday holds no cruise entry, so it is dropped from the cruise result.
            var cruise = PlanManagementBusiness.ExtractPresetOrCruisePlan(PlanType.CameraPatrolPlan, days);
            var preset = PlanManagementBusiness.ExtractPresetOrCruisePlan(PlanType.GuardCruise, days);

            Assert.Equal(new[] { 2 }, cruise.SelectMany(d => d.TimeList).Select(t => t.TrackId));
            Assert.Equal(DayType.Monday, cruise.Single().Day);
            Assert.Equal(new[] { 1, 3 }, preset.SelectMany(d => d.TimeList).Select(t => t.TrackId));
            // The input days keep both entries, so extracting must not remove anything from them.
            Assert.Equal(2, days[0].TimeList.Count);
        }

        [Fact]
        public void MapTrackIdWithName_NamesPresetsAndCruiseTracksFromTheirOwnLists()
        {
            // Both entries have track 1. Naming must therefore pick the list by entry type:
            // presets for Preset, tracks for VideoPatrolPlan.
            var days = new List<DayPlanInfoEntity> { new DayPlanInfoEntity { TimeList = { Cruise(PlanType.Preset, 1), Cruise(PlanType.VideoPatrolPlan, 1) } } };
            var presets = new List<TrackInfoEntity> { new TrackInfoEntity { TrackId = 1, TrackName = "Gate" } };
            var tracks = new List<TrackInfoEntity> { new TrackInfoEntity { TrackId = 1, TrackName = "Perimeter" } };

            PlanManagementBusiness.MapTrackIdWithName(days, presets, tracks);

            Assert.Equal(new[] { "Gate", "Perimeter" }, days[0].TimeList.Select(t => t.TrackName));
        }

        [Fact]
        public void CaptureEntityListToRecordPlanEntityList_KeepsDaysAndTimes()
        {
            var capture = new List<CapturePlanInfoEntity>
                {
                    new CapturePlanInfoEntity { Day = DayType.Friday, TimeList = { new PlanTimeEntity { StrStartTime = "100000", StrEndTime = "110000" } } }
                };

            var record = new CapturePlanBusiness().CaptureEntityListToRecordPlanEntityList(capture);

            Assert.Equal(DayType.Friday, record.Single().Day);
            Assert.Equal("110000", record.Single().TimeList.Single().StrEndTime);
        }

        [Fact]
        public void RecordPlan_NeverSetReadsEmptyAndDeletingAnAbsentPlanSucceeds()
        {
            var business = new RecordPlanBusiness();
            // Deleting a plan that was never set must not throw. Reading it afterwards gives
            // NoPlan with an empty list.
            business.DelRecordPlan(new List<string> { "never-set" }, StorageType.PUStorage);

            var plan = business.GetRecordPlan("never-set", StorageType.PUStorage);

            Assert.Equal(PlanTimeType.NoPlan, plan.PlanType);
            Assert.Empty(plan.PlanList);
        }

        [Fact]
        public void DeviceLookups_FindTheParentDeviceAndTheTemplateByModelAndProtocol()
        {
            // A device's ParentCode names another device in the same domain. The NVR's model and
            // protocol then select its template.
            IvsPlatform.Set("Devices", new List<DeviceEntity>
                {
                    new DeviceEntity { DevCode = "ipc", DomainCode = "d1", ParentCode = "nvr" },
                    new DeviceEntity { DevCode = "nvr", DomainCode = "d1", DevModelType = "eNVR", DevProtocolType = "P2" }
                });
            IvsPlatform.Set("DeviceTemplates", new List<DeviceDetail>
                {
                    new DeviceDetail { DevModelType = "eNVR", DevProtocolType = "P1" },
                    new DeviceDetail { DevModelType = "eNVR", DevProtocolType = "P2", DeviceAblities = new DeviceAblitiesEntity { IsSupportPuRecordPlan = DeviceAblitiesType.Disable } }
                });

            // The first argument is the code and the domain joined by '#'.
            var device = new DeviceManageBusiness().GetMainDeviceDetail("ipc#d1", "d1");
            var parent = new DeviceManageBusiness().GetMainDeviceDetail(device.ParentCode + "#d1", "d1");
            var template = DeviceTemplateBusiness.Instance.GetMainDevice(parent.DevModelType, parent.DevProtocolType);

            Assert.Equal(DeviceAblitiesType.Disable, template.DeviceAblities.IsSupportPuRecordPlan);
            // When no protocol is given, the first template for the model is taken, which here is
            // P1.
            Assert.Equal("P1", new DeviceTemplateBusiness().GetMainDevice("eNVR").DevProtocolType);
            // Domain d2 holds no device, so the lookup gives null rather than throwing.
            Assert.Null(new DeviceManageBusiness().GetMainDeviceDetail("ipc#d2", "d2"));
        }
    }
}
