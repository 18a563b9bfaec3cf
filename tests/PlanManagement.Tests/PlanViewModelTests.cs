using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler;
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.Common.ViewModel.Plan;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;
using Xunit;

namespace PlanManagement.Tests
{
    public class PlanViewModelTests
    {
        /// <summary>
        /// The result holds one day with one time range, given as HHmmss text.
        /// </summary>
        internal static List<ComPlanInfoEntity> Times(DayType day, string start, string end)
        {
            return new List<ComPlanInfoEntity> { new ComPlanInfoEntity { Day = day, TimeList = { new PlanTimeEntity { StrStartTime = start, StrEndTime = end } } } };
        }

        [Fact]
        public void ShowPlanList_TurnsAllDayDailyWeeklyAndOncePlansIntoAppointments()
        {
            var viewModel = new ComPlanViewModel(true);
            var apts = new List<Appointment>();

            // An all-day plan needs no time entries and still gives one all-day appointment that
            // repeats daily.
            viewModel.ShowPlanList(PlanTimeType.AllDayPlan, new List<ComPlanInfoEntity>(), apts, "all", "");
            // A daily plan gives a Pattern appointment whose time of day comes from the range.
            // Here "080000"-"120000" gives 08:00 to 12:00.
            viewModel.ShowPlanList(PlanTimeType.DailyPlan, Times(DayType.Sunday, "080000", "120000"), apts, "daily", "");
            // The weekly day becomes the recurrence WeekDays, and "143000" gives an end at 14:30.
            viewModel.ShowPlanList(PlanTimeType.WeeklyPlan, Times(DayType.Wednesday, "130000", "143000"), apts, "weekly", "");
            // Only a once plan uses the last argument, a yyyyMMdd date combined with the start
            // time. It gives a Normal appointment with no recurrence.
            viewModel.ShowPlanList(PlanTimeType.OncePlan, Times(DayType.Sunday, "200000", "210000"), apts, "once", "20261224");

            Assert.Equal(new[] { "all", "daily", "weekly", "once" }, apts.Select(a => a.Subject));
            Assert.True(apts[0].AllDay);
            Assert.Equal(RecurrenceType.Daily, apts[0].RecurrenceInfo.Type);
            Assert.Equal(AppointmentType.Pattern, apts[1].Type);
            Assert.Equal(RecurrenceType.Daily, apts[1].RecurrenceInfo.Type);
            Assert.Equal(TimeSpan.FromHours(8), apts[1].Start.TimeOfDay);
            Assert.Equal(TimeSpan.FromHours(12), apts[1].End.TimeOfDay);
            Assert.Equal(RecurrenceType.Weekly, apts[2].RecurrenceInfo.Type);
            Assert.Equal(WeekDays.Wednesday, apts[2].RecurrenceInfo.WeekDays);
            Assert.Equal(new TimeSpan(14, 30, 0), apts[2].End.TimeOfDay);
            Assert.Equal(AppointmentType.Normal, apts[3].Type);
            Assert.Null(apts[3].RecurrenceInfo);
            Assert.Equal(new DateTime(2026, 12, 24, 20, 0, 0), apts[3].Start);
        }

        [Fact]
        public void CreatePlan_GivesNullForInputThatIsNoPlanAndSavesNothing()
        {
            var viewModel = new RecordPlanEditViewModel("cam-invalid", StorageType.PlatStorage);
            viewModel.ComPlanViewModel.PlanTimeType = PlanTimeType.DailyPlan;

            // An end before the start, text that is not a range, and a blank string each give
            // null.
            viewModel.ComPlanViewModel.DayTimePlanViewModel.Day.Ranges = "12:00-08:00";
            Assert.Null(viewModel.CreatePlan("plan"));
            viewModel.ComPlanViewModel.DayTimePlanViewModel.Day.Ranges = "8 to 12";
            Assert.Null(viewModel.CreatePlan("plan"));
            viewModel.ComPlanViewModel.DayTimePlanViewModel.Day.Ranges = " ";
            Assert.Null(viewModel.CreatePlan("plan"));

            // A rejected plan must leave the stored plan untouched, so it still reads as NoPlan.
            Assert.Equal(PlanTimeType.NoPlan, new RecordPlanBusiness().GetRecordPlan("cam-invalid", StorageType.PlatStorage).PlanType);
        }

        [Fact]
        public void CreatePlan_WeeklyPlanSavesOnlyTheDaysWithTimesAndLoadsBack()
        {
            var viewModel = new RecordPlanEditViewModel("cam-weekly", StorageType.PUStorage);
            viewModel.ComPlanViewModel.PlanTimeType = PlanTimeType.WeeklyPlan;
            // Ranges are separated by a space, and each range becomes its own appointment.
            viewModel.ComPlanViewModel.WeekTimePlanViewModel.Monday.Ranges = "08:00-09:00 10:00-11:30";

            var apts = viewModel.CreatePlan("plan");

            Assert.Equal(2, apts.Count);
            Assert.All(apts, a => Assert.Equal(WeekDays.Monday, a.RecurrenceInfo.WeekDays));
            // Reloading rebuilds the same Ranges text for Monday. A day without times reads back
            // as null, not as an empty string.
            var reloaded = new RecordPlanEditViewModel("cam-weekly", StorageType.PUStorage).ComPlanViewModel;
            Assert.Equal(PlanTimeType.WeeklyPlan, reloaded.PlanTimeType);
            Assert.Equal("08:00-09:00 10:00-11:30", reloaded.WeekTimePlanViewModel.Monday.Ranges);
            Assert.Null(reloaded.WeekTimePlanViewModel.Sunday.Ranges);
        }

        [Fact]
        public void CruisePlanEdit_SavesItsPartWithTheChosenTrackAndKeepsTheOtherPart()
        {
            var business = new PlanManagementBusiness();
            // Track 4 is named here, but the plan stored below uses track 9.
            IVS.Platform.IvsPlatform.Set("CruiseTracks|cam-cruise", new List<TrackInfoEntity> { new TrackInfoEntity { TrackId = 4, TrackName = "Perimeter" } });
            business.SetCruisePlan(new CruisePlanEntity
                {
                    CameraCode = "cam-cruise",
                    PlanType = PlanTimeType.DailyPlan,
                    DayPlanInfoList = { new DayPlanInfoEntity { TimeList = { BusinessTests.Cruise(PlanType.Preset, 1), BusinessTests.Cruise(PlanType.VideoPatrolPlan, 9) } } }
                });

            // OtherCruise edits the cruise part, so the form starts with that entry's 08:00-09:00
            // range.
            var viewModel = new CruisePlanEditViewModel("cam-cruise", PlanType.OtherCruise);
            Assert.Equal("08:00-09:00", viewModel.ComPlanViewModel.DayTimePlanViewModel.Day.Ranges);
            // The chosen value is a track id, and it replaces track 9 on save.
            viewModel.SelectedChoice = 4;
            viewModel.ComPlanViewModel.DayTimePlanViewModel.Day.Ranges = "18:00-20:00";
            var apts = viewModel.CreatePlan("cruise");

            Assert.Equal("cruise(Perimeter)", apts.Single().Subject);
            var times = business.GetCruisePlan("cam-cruise").DayPlanInfoList.SelectMany(d => d.TimeList).ToList();
            // The preset entry is kept and comes first. The cruise entry follows with the new
            // track and a start of "180000".
            Assert.Equal(new[] { 1, 4 }, times.Select(t => t.TrackId));
            Assert.Equal(PlanType.VideoPatrolPlan, times[1].CruiseType);
            Assert.Equal("180000", times[1].StrStartTime);
        }
    }
}
