/*
 * Shows and edits the switch plans of one camera sequence through PlanManagementBusiness: the
 * local plan, stored under wall number 0, and one plan per TV wall. The two Show methods turn
 * stored plans into scheduler appointments and remember the sequence id. AddNewSequencePlan and
 * DelCameraSwitchPlan then use that id, so a Show call must come first. Editing opens a
 * WinEditPlan dialog around SequencePlanEditViewModel, which lets the user pick the local plan or
 * a wall and saves to that target.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler;
using JALLATIX.CU.Common.UI;
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.Common.ViewModel.Plan;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.CU.Entity.Plan;
using JALLATIX.EIVS.CoreService;
using JALLATIX.EIVS.CoreService.Extensions;

namespace JALLATIX.CU.PlanManagement.ViewModel
{
    /// <summary>
    /// 轮巡序列的切换计划：本地切换计划（电视墙编号0）和各电视墙的切换计划
    /// </summary>
    public class SequencePlanScheduleViewModel : IVSViewModelBase
    {
        private readonly ComPlanViewModel ComPlanViewModel = new ComPlanViewModel(true);
        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();

        /// <summary>
        /// 最近显示的轮巡序列
        /// </summary>
        private string SequenceID;

        public List<Appointment> ShowLocalSwitchPlan(string sequenceID)
        {
            SequenceID = sequenceID;
            var apts = new List<Appointment>();
            ComPlanEntity plan = PlanManagementBusiness.GetSequencePlan(sequenceID, 0);
            // The local plan's appointments take the resource text of CameraChangePlanType as
            // their subject.
            ComPlanViewModel.ShowPlanList(plan.PlanType, plan.PlanList, apts, PlanType.CameraChangePlanType.FindResource(true), string.Empty);
            return apts;
        }

        /// <summary>
        /// 各电视墙的切换计划，日程的Description为电视墙编号
        /// </summary>
        public List<Appointment> ShowTvWallSwitchPlan(string sequenceID)
        {
            SequenceID = sequenceID;
            var apts = new List<Appointment>();
            foreach (TvWallEntity tvWall in PlanManagementBusiness.GetTvWallList())
            {
                // A separate list per wall lets Description be set only on that wall's
                // appointments before they are merged.
                var tvWallApts = new List<Appointment>();
                ComPlanEntity plan = PlanManagementBusiness.GetSequencePlan(sequenceID, tvWall.TvWallId);
                // E.g. wall "Hall" gives the resource text of TVASequencePlanType followed by
                // "(Hall)".
                string subject = string.Format("{0}({1})", PlanType.TVASequencePlanType.FindResource(true), tvWall.TvWallName);
                ComPlanViewModel.ShowPlanList(plan.PlanType, plan.PlanList, tvWallApts, subject, string.Empty);
                // The wall id as text, e.g. "5", lets a caller recover the tvWallId that
                // DelCameraSwitchPlan needs.
                tvWallApts.ForEach(apt => apt.Description = tvWall.TvWallId.ToString());
                apts.AddRange(tvWallApts);
            }

            return apts;
        }

        /// <summary>
        /// 打开对话框新建或修改切换计划
        /// </summary>
        /// <returns>是否保存了计划</returns>
        public bool AddNewSequencePlan(bool isAddNewPlan, PlanType planType)
        {
            LogService.Info(string.Format("[SequencePlanScheduleViewModel:AddNewSequencePlan]SequenceID=[{0}], IsAddNewPlan=[{1}], PlanType=[{2}].", SequenceID, isAddNewPlan, planType));
            // The dialog title is the resource text of planType. The edit view model loads the
            // plan for its chosen target by itself.
            var planDialog = new WinEditPlan(new SequencePlanEditViewModel(SequenceID, planType), planType.FindResource(true));
            // Comparing with true turns any result other than true, including null, into false.
            return true == planDialog.ShowDialog();
        }

        public bool DelCameraSwitchPlan(PlanType planType, int tvWallId)
        {
            LogService.Info(string.Format("[SequencePlanScheduleViewModel:DelCameraSwitchPlan]SequenceID=[{0}], PlanType=[{1}], TVWallID=[{2}].", SequenceID, planType, tvWallId));
            // Deletes only the plan of this sequence and wall; tvWallId 0 removes the local plan.
            // The result is always true.
            PlanManagementBusiness.DelSequencePlan(SequenceID, tvWallId);
            return true;
        }
    }

    /// <summary>
    /// 切换计划的编辑：计划对象为本地（0）或电视墙
    /// </summary>
    public class SequencePlanEditViewModel : PlanEditViewModel
    {
        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();
        private readonly string SequenceID;

        /// <summary>
        /// Only the all-day, daily and weekly time types are passed to the base, so OncePlan is not
        /// offered.
        /// </summary>
        public SequencePlanEditViewModel(string sequenceID, PlanType planType)
            : base(PlanTimeType.AllDayPlan, PlanTimeType.DailyPlan, PlanTimeType.WeeklyPlan)
        {
            SequenceID = sequenceID;
            // Choice 0 is the local plan, followed by one entry per TV wall, keyed by the wall's
            // id.
            Choices = new List<KeyValuePair<int, string>> { new KeyValuePair<int, string>(0, PlanType.CameraChangePlanType.FindResource(true)) };
            Choices.AddRange(PlanManagementBusiness.GetTvWallList().Select(w => new KeyValuePair<int, string>(w.TvWallId, w.TvWallName)));
            // A TVASequencePlanType request starts on the first wall when one exists, otherwise on
            // the local plan. With walls 5 and 8 this gives 5. With no walls, or with
            // CameraChangePlanType, it gives 0.
            SelectedChoice = PlanType.TVASequencePlanType == planType && 1 < Choices.Count ? Choices[1].Key : 0;
            // Loads the plan of the starting target so the dialog opens with it.
            ComPlanEntity plan = PlanManagementBusiness.GetSequencePlan(sequenceID, SelectedChoice);
            ComPlanViewModel.LoadPlan(plan.PlanType, plan.PlanList);
        }

        protected override List<Appointment> SavePlan(PlanTimeType planType, List<ComPlanInfoEntity> planList, string name)
        {
            // The plan is stored under SelectedChoice as it stands at save time. Switching the
            // choice in the dialog therefore saves to the newly chosen wall or to the local plan,
            // replacing the plan stored there.
            PlanManagementBusiness.SetSequencePlan(SequenceID, SelectedChoice, new ComPlanEntity { PlanType = planType, PlanList = planList });
            // Returns the appointments that ShowPlan builds for the saved plan.
            return ShowPlan(planType, planList, name);
        }
    }
}
