// The client shell's part and no more: logs a user in with rights, puts devices, cameras, an alarm area and a
// sequence on the platform stand-in, shows the main window as the desktop and runs the Plan Management command.
using System;
using System.Collections.Generic;
using System.Windows;
using IVS.Platform;
using JALLATIX.CU.Common.Utils;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.CU.Entity.Enums.User;
using JALLATIX.CU.Entity.FaultArea;
using JALLATIX.CU.Entity.Plan;
using JALLATIX.CU.PlanManagement;

namespace PlanManagementHost
{
    /// <summary>
    /// Seeds the logged-in user's rights and a set of keyed lists on IvsPlatform, then starts a WPF
    /// application and runs the Plan Management command inside it. All of this data is set before
    /// CommandWrapper().Run() is called and before the message loop starts. The lists cover
    /// devices, device templates, cameras, per-camera presets and cruise tracks, alarm areas,
    /// sequences and TV walls. Per-camera entries use keys that join a list name and a camera ID
    /// with a bar, as in "Presets|cam01".
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF windows and controls need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Four operation codes are granted; rights checks read this static list.
            SingletonObj.LoginUserOperationCode = new List<RoleOperationCode>
                {
                    RoleOperationCode.OR_MANAGER_ALARM,
                    RoleOperationCode.OR_REALPLAY,
                    RoleOperationCode.OR_MANAGER_RECORD,
                    RoleOperationCode.OR_PTZ
                };

            // All three devices are in domain1, and ipc01 is linked to nvr01 through ParentCode.
            IvsPlatform.Set("Devices", new List<DeviceEntity>
                {
                    new DeviceEntity { DevCode = "nvr01", DomainCode = "domain1", DevModelType = "eNVR", DevProtocolType = "TEYES" },
                    new DeviceEntity { DevCode = "ipc01", DomainCode = "domain1", ParentCode = "nvr01", DevModelType = "IPC-B" },
                    new DeviceEntity { DevCode = "dome01", DomainCode = "domain1", DevModelType = "Dome-A" }
                });
            // Templates match devices by DevModelType (eNVR also carries a protocol), and each one
            // has a different IsSupportPuRecordPlan value (Disable, Irrelevant, Enable), so all
            // three cases are present.
            IvsPlatform.Set("DeviceTemplates", new List<DeviceDetail>
                {
                    new DeviceDetail { DevModelType = "eNVR", DevProtocolType = "TEYES", DeviceAblities = new DeviceAblitiesEntity { IsSupportPuRecordPlan = DeviceAblitiesType.Disable } },
                    new DeviceDetail { DevModelType = "IPC-B", DeviceAblities = new DeviceAblitiesEntity { IsSupportPuRecordPlan = DeviceAblitiesType.Irrelevant } },
                    new DeviceDetail { DevModelType = "Dome-A", DeviceAblities = new DeviceAblitiesEntity { IsSupportPuRecordPlan = DeviceAblitiesType.Enable } }
                });
            // Each camera points back to a device through DevCode and DevModelType: cam01 is a
            // dome on dome01, and cam02 is a fixed camera on ipc01.
            IvsPlatform.Set("Cameras", new List<CameraEntity>
                {
                    new CameraEntity { CameraID = "cam01", CameraName = "Gate Dome", DevCode = "dome01", DomainCode = "domain1", DevModelType = "Dome-A", CameraType = CameraType.dome, IsOnline = true },
                    new CameraEntity { CameraID = "cam02", CameraName = "Lobby Fixed", DevCode = "ipc01", DomainCode = "domain1", DevModelType = "IPC-B", CameraType = CameraType.fix, IsOnline = true }
                });
            // Preset and cruise-track lists are seeded for cam01 only.
            IvsPlatform.Set("Presets|cam01", new List<TrackInfoEntity> { new TrackInfoEntity { TrackId = 1, TrackName = "Gate" } });
            IvsPlatform.Set("CruiseTracks|cam01", new List<TrackInfoEntity> { new TrackInfoEntity { TrackId = 1, TrackName = "Perimeter" } });
            // The alarm area names its domain through a nested DomainEntity rather than a plain
            // code.
            IvsPlatform.Set("AlarmAreas", new List<AlarmAreaEntity>
                {
                    new AlarmAreaEntity { AlarmAreaID = "area01", AlarmAreaName = "Warehouse", Domain = new DomainEntity { DomainCode = "domain1" } }
                });
            IvsPlatform.Set("Sequences", new List<SequenceEntity> { new SequenceEntity { SequenceID = "seq01", SequenceName = "Entrances" } });
            IvsPlatform.Set("TvWalls", new List<TvWallEntity> { new TvWallEntity { TvWallId = 1, TvWallName = "Control Room" } });

            // The Application is created first, so the window and the command are built while an
            // application object exists.
            var app = new Application();
            app.MainWindow = new Window { Width = 1200, Height = 800 };
            new CommandWrapper().Run();
            // Run shows the main window and blocks until the dispatcher loop ends.
            app.Run(app.MainWindow);
        }
    }
}
