/*
 * Wraps a DevExpress SchedulerControl whose context menu offers new, edit and delete.
 * AddAppointments tags each appointment with a group, subgroup and plan type in CustomFields.
 * DeleteAppointments uses those tags to remove appointments by group. When the scheduler deletes
 * an appointment, its plan type tag picks which of the two delete events is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler;
using JALLATIX.CU.Entity.Enums;
using JALLATIX.EIVS.CoreService.Extensions;

namespace JALLATIX.CU.Common.UI
{
    /// <summary>
    /// 计划日程控件：按组显示日程，右键菜单新建、编辑、删除计划
    /// </summary>
    public class CtrlDxScheduler : BaseUserControl
    {
        private readonly SchedulerControl SchedulerControl = new SchedulerControl();

        public CtrlDxScheduler()
        {
            SchedulerControl.ContextMenu = new ContextMenu();
            // New has no appointment yet, so the event args wrap null.
            AddMenuItem("NewPlan", () => OnNewPlanClick(this, new EditAppointmentFormEventArgs(null)));
            // Edit and delete act on the current selection; AddMenuItem skips them when nothing is
            // selected.
            AddMenuItem("EditPlan", () => SchedulerControl.ShowEditAppointmentForm((Appointment)SchedulerControl.SelectedItem));
            AddMenuItem("DeletePlan", () => SchedulerControl.DeleteAppointment((Appointment)SchedulerControl.SelectedItem));
            // The form-showing event is forwarded with this control as sender.
            SchedulerControl.EditAppointmentFormShowing += (sender, e) => OnEditAppointmentOpen(this, e);
            SchedulerControl.AppointmentDeleting += SchedulerControl_AppointmentDeleting;
            Content = SchedulerControl;
        }

        public event EventHandler<EditAppointmentFormEventArgs> OnNewPlanClick;

        public event EventHandler<EditAppointmentFormEventArgs> OnEditAppointmentOpen;

        /// <summary>
        /// 摄像机计划的删除事件
        /// </summary>
        public event EventHandler<PersistentObjectCancelEventArgs> OnRecordPlanAppointmentDelete;

        /// <summary>
        /// 其他计划（报警区域、轮巡）的删除事件
        /// </summary>
        public event EventHandler<PersistentObjectCancelEventArgs> OnAppointmentDelete;

        /// <summary>
        /// Turns the whole context menu on or off in one step.
        /// </summary>
        public bool IsMenuEnabled
        {
            get { return SchedulerControl.ContextMenu.IsEnabled; }
            set { SchedulerControl.ContextMenu.IsEnabled = value; }
        }

        /// <summary>
        /// 添加一组日程：GroupName为组，SubGroupName为日程的Description
        /// </summary>
        public void AddAppointments(List<Appointment> apts, string groupName, PlanType planType)
        {
            // SubGroupName copies Description at the moment of adding, so later changes to
            // Description do not move an appointment between subgroups.
            foreach (Appointment apt in apts)
            {
                apt.CustomFields["GroupName"] = groupName;
                apt.CustomFields["SubGroupName"] = apt.Description;
                apt.CustomFields["PlanType"] = planType;
                SchedulerControl.Items.Add(apt);
            }
        }

        /// <summary>
        /// 删除一组日程，子组不为空时只删除该子组
        /// </summary>
        public void DeleteAppointments(string groupName, string subGroupName)
        {
            // A snapshot with ToList lets Items be changed while looping.
            foreach (Appointment apt in SchedulerControl.Items.Cast<Appointment>().ToList())
            {
                // A null or empty subGroupName matches the whole group. For example, ("cam01",
                // null) removes every cam01 appointment, while ("cam01", "Main") removes only
                // those whose SubGroupName is "Main".
                if (groupName == (string)apt.CustomFields["GroupName"]
                    && (string.IsNullOrEmpty(subGroupName) || subGroupName == (string)apt.CustomFields["SubGroupName"]))
                {
                    SchedulerControl.Items.Remove(apt);
                }
            }
        }

        public void ClearAppointments()
        {
            SchedulerControl.Items.Clear();
        }

        private void AddMenuItem(string header, Action action)
        {
            // The header string is used as a resource key for the shown text, and the same string
            // is compared in the click handler.
            var item = new MenuItem { Header = header.FindResource() };
            item.Click += (sender, e) =>
                {
                    // NewPlan always runs; Edit and Delete run only when an item is selected.
                    if ("NewPlan" == header || null != SchedulerControl.SelectedItem)
                    {
                        action();
                    }
                };
            SchedulerControl.ContextMenu.Items.Add(item);
        }

        private void SchedulerControl_AppointmentDeleting(object sender, PersistentObjectCancelEventArgs e)
        {
            var planType = (PlanType)((Appointment)e.Object).CustomFields["PlanType"];
            // Plan types strictly between NoPlan and OtherTypePlan go to the record-plan handler;
            // NoPlan, OtherTypePlan and everything above it go to the other handler.
            var handler = PlanType.NoPlan < planType && planType < PlanType.OtherTypePlan ? OnRecordPlanAppointmentDelete : OnAppointmentDelete;
            // With no subscriber, the deletion goes ahead without any handler; a subscriber can
            // set Cancel on the args to stop it.
            if (null != handler)
            {
                handler(this, e);
            }
        }
    }
}
