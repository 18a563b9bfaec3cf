using System.Collections.Generic;
using System.Linq;
using IVS.Platform;
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.Common.ViewModel.Plan;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.CU.Entity.Plan;
using JALLATIX.CU.PlanManagement.ViewModel;
using Xunit;

namespace PlanManagement.Tests
{
    /// <summary>
    /// 计划管理插件的视图模型：摄像机、报警区域和轮巡序列计划的显示、编辑和删除
    /// </summary>
    public class PlanManagementViewModelTests
    {
        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();
        private readonly PlanManagementViewModel PlanManagementViewModel = new PlanManagementViewModel();

        private static PlanCameraTreeItemViewModel Camera(string cameraCode)
        {
            return new PlanCameraTreeItemViewModel { Entity = new CameraEntity { CameraID = cameraCode } };
        }

        private static ComPlanEntity DailyPlan(string start, string end)
        {
            // The times are HHmmss text, so "120000" shows as an end at hour 12.
            return new ComPlanEntity { PlanType = PlanTimeType.DailyPlan, PlanList = PlanViewModelTests.Times(DayType.Sunday, start, end) };
        }

        private void SetCruisePlan(string cameraCode)
        {
            // The tracks stored under "CruiseTracks|" plus the camera code supply the name for
            // track 2. The plan mixes one preset entry (track 1) and one cruise entry (track 2).
            IvsPlatform.Set("CruiseTracks|" + cameraCode, new List<TrackInfoEntity> { new TrackInfoEntity { TrackId = 2, TrackName = "Perimeter" } });
            PlanManagementBusiness.SetCruisePlan(new CruisePlanEntity
                {
                    CameraCode = cameraCode,
                    PlanType = PlanTimeType.DailyPlan,
                    DayPlanInfoList = { new DayPlanInfoEntity { TimeList = { BusinessTests.Cruise(PlanType.Preset, 1), BusinessTests.Cruise(PlanType.VideoPatrolPlan, 2) } } }
                });
        }

        [Fact]
        public void ShowCameraPlan_ShowsRecordAndCruisePlansFromThePlatform()
        {
            new RecordPlanBusiness().SetRecordPlan("cam-show", StorageType.PlatStorage, DailyPlan("080000", "120000"));
            SetCruisePlan("cam-show");

            // A PlatStorage record plan is asked for as CameraRecordPlanTypePlatform but is kept
            // under PlatRecordPlan.
            var recordApts = PlanManagementViewModel.ShowCameraPlan("cam-show", PlanType.CameraRecordPlanTypePlatform);
            var cruiseApts = PlanManagementViewModel.ShowCameraPlan("cam-show", PlanType.CameraPatrolPlan);

            Assert.Equal(12, recordApts.Single().End.Hour);
            // GetPlanApts must give back the very list that was shown, not a copy.
            Assert.Same(recordApts, PlanManagementViewModel.GetPlanApts(PlanType.PlatRecordPlan));
            Assert.EndsWith("(Perimeter)", cruiseApts.Single().Subject);
            Assert.Same(cruiseApts, PlanManagementViewModel.GetPlanApts(PlanType.VideoPatrolPlan));
            // No PUStorage plan was set for this camera, so this gives an empty list, not null.
            Assert.Empty(PlanManagementViewModel.ShowCameraPlan("cam-show", PlanType.PUOrDCGRecordPlan));
        }

        [Fact]
        public void ShowCameraPlan_EmptyCameraCodeShowsNoPlanAndAnUnhandledTypeGivesNull()
        {
            // An empty camera code gives an empty list.
            Assert.Empty(PlanManagementViewModel.ShowCameraPlan(string.Empty, PlanType.PlatRecordPlan));
            // A type the method does not handle gives null, so callers have to check for null as
            // well as for empty.
            Assert.Null(PlanManagementViewModel.ShowCameraPlan("cam-show", PlanType.Preset));
        }

        [Fact]
        public void AddCameraPlan_TheDialogsEditViewModelSavesAndShowCameraPlanShowsIt()
        {
            // A plan saved with RealTimeAlarmingRecorded storage is read back under
            // PlanType.RealTimeAlarm.
            var viewModel = new RecordPlanEditViewModel("cam-add", StorageType.RealTimeAlarmingRecorded);
            viewModel.ComPlanViewModel.PlanTimeType = PlanTimeType.DailyPlan;
            // The edit form takes ranges as HH:mm-HH:mm.
            viewModel.ComPlanViewModel.DayTimePlanViewModel.Day.Ranges = "07:30-09:00";

            var apts = viewModel.CreatePlan("record");
            var shown = PlanManagementViewModel.ShowCameraPlan("cam-add", PlanType.RealTimeAlarm);

            Assert.Equal(apts.Single().Start, shown.Single().Start);
            Assert.Equal(9, shown.Single().End.Hour);
        }

        [Fact]
        public void CameraPlanViewModel_NewPlanTakesTheFirstOfferedTypeAndAnEditKeepsItsType()
        {
            var types = new List<PlanType> { PlanType.PUOrDCGRecordPlan, PlanType.PlatRecordPlan };

            // With true, the first offered type is taken. With false, the given type is kept even
            // when it is not first in the list.
            Assert.Equal(PlanType.PUOrDCGRecordPlan, new CameraPlanViewModel(true, types, PlanType.Unknown).SelectedPlanType);
            Assert.Equal(PlanType.PlatRecordPlan, new CameraPlanViewModel(false, types, PlanType.PlatRecordPlan).SelectedPlanType);
        }

        [Fact]
        public void DelPlan_DeletesARecordPlanAndOnlyTheCruisePartOfACruisePlan()
        {
            var recordPlanBusiness = new RecordPlanBusiness();
            recordPlanBusiness.SetRecordPlan("cam-del", StorageType.PUStorage, DailyPlan("080000", "120000"));
            SetCruisePlan("cam-del");

            // Both plans were set beforehand, so each deletion reports true.
            Assert.True(PlanManagementViewModel.DelPlan(Camera("cam-del"), PlanType.PUOrDCGRecordPlan, string.Empty));
            // This removes only the VideoPatrolPlan entries of the cruise plan and leaves the
            // preset entry in place.
            Assert.True(PlanManagementViewModel.DelPlan(Camera("cam-del"), PlanType.VideoPatrolPlan, string.Empty));

            Assert.Equal(PlanTimeType.NoPlan, recordPlanBusiness.GetRecordPlan("cam-del", StorageType.PUStorage).PlanType);
            var kept = PlanManagementBusiness.GetCruisePlan("cam-del").DayPlanInfoList.SelectMany(d => d.TimeList).Single();
            Assert.Equal(PlanType.Preset, kept.CruiseType);
        }

        [Fact]
        public void AlarmAreaPlan_TheEditedPlanIsShownThenDeleted()
        {
            var alarmAreaViewModel = new AlarmAreaViewModel();
            var area = new AlarmAreaItemViewModel { Entity = new JALLATIX.CU.Entity.FaultArea.AlarmAreaEntity { AlarmAreaID = "area-1", AlarmAreaName = "Warehouse" } };
            // The area's domain code must match the domain that the plan was saved under.
            area.Entity.Domain.DomainCode = "d1";
            var editViewModel = new AlarmAreaPlanEditViewModel("d1", "area-1");
            editViewModel.ComPlanViewModel.PlanTimeType = PlanTimeType.AllDayPlan;
            // An all-day plan needs no ranges, so CreatePlan still returns a list.
            Assert.NotNull(editViewModel.CreatePlan("Warehouse"));

            var shown = alarmAreaViewModel.GetAlarmAreaPlan("d1", "area-1", "Warehouse");
            bool isDeleted = alarmAreaViewModel.DelAlarmAreaPlan(area);

            Assert.True(shown.Single().AllDay);
            // The subject is the name passed in, not one read from the area.
            Assert.Equal("Warehouse", shown.Single().Subject);
            Assert.True(isDeleted);
            Assert.Empty(alarmAreaViewModel.GetAlarmAreaPlan("d1", "area-1", "Warehouse"));
        }

        [Fact]
        public void SequencePlans_LocalAndTvWallPlansAreAddedShownAndDeletedByTvWall()
        {
            // Wall 3 is the only wall stored, and the TV wall plan is expected to carry its id.
            IvsPlatform.Set("TvWalls", new List<TvWallEntity> { new TvWallEntity { TvWallId = 3, TvWallName = "Control Room" } });
            // Passing 0 saves the local switch plan, which must survive deleting the TV wall plan.
            PlanManagementBusiness.SetSequencePlan("seq-1", 0, DailyPlan("060000", "070000"));
            var editViewModel = new SequencePlanEditViewModel("seq-1", PlanType.TVASequencePlanType);
            editViewModel.ComPlanViewModel.PlanTimeType = PlanTimeType.DailyPlan;
            editViewModel.ComPlanViewModel.DayTimePlanViewModel.Day.Ranges = "20:00-22:00";
            Assert.NotNull(editViewModel.CreatePlan("tv wall"));
            var viewModel = new SequencePlanScheduleViewModel();

            var localApts = viewModel.ShowLocalSwitchPlan("seq-1");
            var tvWallApts = viewModel.ShowTvWallSwitchPlan("seq-1");
            // Deletion is chosen by plan type and wall id, and the local plan is left alone.
            bool isDeleted = viewModel.DelCameraSwitchPlan(PlanType.TVASequencePlanType, 3);

            Assert.Equal(6, localApts.Single().Start.Hour);
            Assert.Equal(20, tvWallApts.Single().Start.Hour);
            // The TV wall appointment carries the wall id as text in Description.
            Assert.Equal("3", tvWallApts.Single().Description);
            Assert.True(isDeleted);
            Assert.Empty(viewModel.ShowTvWallSwitchPlan("seq-1"));
            Assert.Single(viewModel.ShowLocalSwitchPlan("seq-1"));
        }
    }
}
