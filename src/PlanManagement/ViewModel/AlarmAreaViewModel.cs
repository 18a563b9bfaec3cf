/*
 * Loads, edits and deletes the arming plan of one alarm area for the plan management screens.
 * Reading goes through PlanManagementBusiness, and ComPlanViewModel turns the stored plan into
 * scheduler Appointments. Editing is done entirely inside the WinEditAlarmAreaPlan dialog, and
 * this class only collects the dialog's appointments. Deleting calls the business layer and
 * reports success as a bool. IVSException failures are shown to the user in a message box instead
 * of being rethrown.
 */
using JALLATIX.CU.Common.UI;
using JALLATIX.CU.Common.Utils;
using JALLATIX.CU.Common.ViewModel;
using JALLATIX.CU.CommonBusiness.Plan;
using JALLATIX.CU.Entity.DTO;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.EIVS.CoreService;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.XtraScheduler;
using JALLATIX.EIVS.CoreService.Exceptions;
using JALLATIX.CU.Common;

namespace JALLATIX.CU.PlanManagement.ViewModel
{
    public class AlarmAreaViewModel : IVSViewModelBase
    {
        #region 调用相关

        /// <summary>
        /// Built with true; the constructor then replaces its day and week sub-view-models before
        /// any plan is shown.
        /// </summary>
        private readonly ComPlanViewModel ComPlanViewModel = new ComPlanViewModel(true);

        private readonly PlanManagementBusiness PlanManagementBusiness = new PlanManagementBusiness();

        #endregion 调用相关

        #region 功能
        /// <summary>
        /// 无参数构造
        /// </summary>
        public AlarmAreaViewModel()
        {
            // Both sub-models are created with false and PlanType.OtherTypePlan; the day model
            // gets one empty RangePanelViewModel, and the week model, starting on Sunday, gets a
            // separate empty panel for each of its seven days.
            ComPlanViewModel.DayTimePlanViewModel = new DayTimePlanViewModel(false, PlanType.OtherTypePlan) { Day = new RangePanelViewModel() };
            ComPlanViewModel.WeekTimePlanViewModel = new WeekTimePlanViewModel(false, PlanType.OtherTypePlan, DayOfWeek.Sunday)
                {
                    Monday = new RangePanelViewModel(),
                    Tuesday = new RangePanelViewModel(),
                    Wednesday = new RangePanelViewModel(),
                    Thursday = new RangePanelViewModel(),
                    Friday = new RangePanelViewModel(),
                    Saturday = new RangePanelViewModel(),
                    Sunday = new RangePanelViewModel(),
                };
        }

        /// <summary>
        /// 获取报警区域布防计划
        /// </summary>
        /// <param name="domainCode">区域Domain编号</param>
        /// <param name="alarmAreaId">区域编号Id</param>
        /// <param name="alarmAreaName">区域名称</param>
        /// <returns>报警区域布防计划列表</returns>
        public List<Appointment> GetAlarmAreaPlan(string domainCode, string alarmAreaId, string alarmAreaName)
        {
            // Created before the try so the caller always receives a list; if the business call
            // throws IVSException, the list comes back empty rather than null.
            var planAptList = new List<Appointment>();

            try
            {
                AlarmAreaPlanEntity alarmAreaPlanExport = PlanManagementBusiness.GetAlarmAreaPlanInfo(domainCode, alarmAreaId);

                // ShowPlanList fills planAptList in place from the returned plan type and plan
                // entries, labelling them with the area name.
                ComPlanViewModel.ShowPlanList(alarmAreaPlanExport.PlanType, alarmAreaPlanExport.PlanList, planAptList, alarmAreaName, "");
            }
            catch (IVSException ivsException)
            {
                // Only IVSException is caught here; any other exception reaches the caller, unlike
                // in DelAlarmAreaPlan.
                MessageBoxDialog.ShowIVSException(ivsException);
            }

            return planAptList;
        }

        /// <summary>
        /// 编辑报警区域布防计划
        /// </summary>
        /// <param name="selectedAlarmArea">选择的报警区域</param>
        /// <returns>设置的计划列表</returns>
        public List<Appointment> EditAlarmAreaPlan(AlarmAreaItemViewModel selectedAlarmArea)
        {
            // selectedAlarmArea, its Entity and Entity.Domain are dereferenced without checks, so
            // a null anywhere throws before the log line is written.
            string domainCode = selectedAlarmArea.Entity.Domain.DomainCode;
            string alarmAreaId = selectedAlarmArea.Entity.AlarmAreaID;
            string alarmAreaName = selectedAlarmArea.Entity.AlarmAreaName;

            //记录操作日志
            LogService.Info(string.Format("[AlarmAreaViewModel:EditAlarmAreaPlan]Area DomainCode=[{0}], Id=[{1}], Name=[{2}].", domainCode, alarmAreaId, alarmAreaName));

            List<Appointment> planAptList = new List<Appointment>();

            // No business call is made in this method; the returned appointments come only from
            // the dialog's view model.
            WinEditAlarmAreaPlan planDialog = new WinEditAlarmAreaPlan(domainCode, alarmAreaId, alarmAreaName);

            //重新编辑布防计划
            if (true == planDialog.ShowDialog())
            {
                // Runs only when ShowDialog returned true; a cancelled or closed dialog (false or
                // null) leaves the list empty.
                planAptList.AddRange(planDialog.ViewModel.AptList);
            }

            return planAptList;
        }

        /// <summary>
        /// 删除报警区域布防计划
        /// </summary>
        /// <param name="selectedAlarmArea">选择的报警区域</param>
        /// <returns>操作结果</returns>
        public bool DelAlarmAreaPlan(AlarmAreaItemViewModel selectedAlarmArea)
        {
            string domainCode = selectedAlarmArea.Entity.Domain.DomainCode;
            string alarmAreaId = selectedAlarmArea.Entity.AlarmAreaID;
            string alarmAreaName = selectedAlarmArea.Entity.AlarmAreaName;

            LogService.Info(string.Format("[AlarmAreaViewModel:DelAlarmAreaPlan]Area DomainCode=[{0}], Id=[{1}], Name=[{2}].", domainCode, alarmAreaId, alarmAreaName));

            try
            {
                //删除报警区域（AlarmAreaId）的布防计划数据
                PlanManagementBusiness.DelAlarmAreaPlanInfo(domainCode, alarmAreaId);
            }
            catch (IVSException ivsException)
            {
                // An IVSException is shown to the user, while any other exception is only logged;
                // both paths return false.
                MessageBoxDialog.ShowIVSException(ivsException);
                return false;
            }
            catch (Exception ex)
            {
                LogService.Error(ex);
                return false;
            }

            // True only means DelAlarmAreaPlanInfo returned without throwing.
            return true;
        }
        #endregion 功能
    }
}
