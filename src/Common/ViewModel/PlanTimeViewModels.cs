/*
 * Lets a plan's times be edited as text. RangePanelViewModel holds one day's ranges as
 * "HH:mm-HH:mm" text and converts it to and from PlanTimeEntity values with hhmmss strings. The
 * day model holds one such panel. The week model holds seven, at indices 0–6, with Sunday to
 * Saturday as named aliases for those slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALLATIX.CU.Entity.DTO.MA;
using JALLATIX.CU.Entity.Enums;

namespace JALLATIX.CU.Common.ViewModel
{
    /// <summary>
    /// 一天的时间段，文本形式：HH:mm-HH:mm，多个以空格分隔
    /// </summary>
    public class RangePanelViewModel : IVSViewModelBase
    {
        public string Ranges { get; set; }

        /// <summary>
        /// 取时间段，有非法时间段时为null
        /// </summary>
        public List<PlanTimeEntity> GetTimeList()
        {
            var times = new List<PlanTimeEntity>();
            // Ranges may be separated by spaces or commas. Null or blank text gives an empty list,
            // not null.
            foreach (string range in (Ranges ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = range.Split('-');
                TimeSpan start, end;
                // Each range must split into exactly two hh:mm parts, with start before end. For
                // example, "08:00-12:00 13:30-17:00" gives 080000–120000 and 133000–170000, while
                // "12:00-08:00" or "8-12" makes the whole result null.
                if (2 != parts.Length || !TimeSpan.TryParseExact(parts[0], @"hh\:mm", null, out start)
                    || !TimeSpan.TryParseExact(parts[1], @"hh\:mm", null, out end) || start >= end)
                {
                    return null;
                }

                times.Add(new PlanTimeEntity { StrStartTime = start.ToString("hhmmss"), StrEndTime = end.ToString("hhmmss") });
            }

            return times;
        }

        public void SetTimeList(IEnumerable<PlanTimeEntity> times)
        {
            // Only the first four digits of each hhmmss string are shown, so "235959" appears as
            // "23:59" and the seconds are dropped.
            Ranges = string.Join(" ", times.Select(t => string.Format("{0}:{1}-{2}:{3}",
                t.StrStartTime.Substring(0, 2), t.StrStartTime.Substring(2, 2), t.StrEndTime.Substring(0, 2), t.StrEndTime.Substring(2, 2))));
        }
    }

    /// <summary>
    /// 每日计划的时间段
    /// </summary>
    public class DayTimePlanViewModel : IVSViewModelBase
    {
        public DayTimePlanViewModel(bool isShowOnly, PlanType planType)
        {
        }

        public RangePanelViewModel Day { get; set; } = new RangePanelViewModel();
    }

    /// <summary>
    /// 每周计划各天的时间段
    /// </summary>
    public class WeekTimePlanViewModel : IVSViewModelBase
    {
        public WeekTimePlanViewModel(bool isShowOnly, PlanType planType, DayOfWeek firstDayOfWeek)
        {
        }

        /// <summary>
        /// 按DayType排列的各天时间段
        /// </summary>
        public RangePanelViewModel[] Days { get; } = Enumerable.Range(0, 7).Select(i => new RangePanelViewModel()).ToArray();

        public RangePanelViewModel Sunday { get { return Days[0]; } set { Days[0] = value; } }

        public RangePanelViewModel Monday { get { return Days[1]; } set { Days[1] = value; } }

        public RangePanelViewModel Tuesday { get { return Days[2]; } set { Days[2] = value; } }

        public RangePanelViewModel Wednesday { get { return Days[3]; } set { Days[3] = value; } }

        public RangePanelViewModel Thursday { get { return Days[4]; } set { Days[4] = value; } }

        public RangePanelViewModel Friday { get { return Days[5]; } set { Days[5] = value; } }

        public RangePanelViewModel Saturday { get { return Days[6]; } set { Days[6] = value; } }
    }
}
