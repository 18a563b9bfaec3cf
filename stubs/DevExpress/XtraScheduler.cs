// Stand-in for the DevExpress.XtraScheduler data types that the project uses: plain classes, no WPF.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraScheduler
{
    public enum AppointmentType
    {
        Normal,
        Pattern
    }

    /// <summary>
    /// Only Daily and Weekly exist here; the DevExpress enum also has Monthly and Yearly.
    /// </summary>
    public enum RecurrenceType
    {
        Daily,
        Weekly
    }

    public enum RecurrenceRange
    {
        NoEndDate
    }

    [Flags]
    public enum WeekDays
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }

    public class RecurrenceInfo
    {
        public RecurrenceType Type { get; set; }

        public int Periodicity { get; set; }

        public WeekDays WeekDays { get; set; }

        public DateTime Start { get; set; }

        public RecurrenceRange Range { get; set; }
    }

    public class Appointment
    {
        public Appointment()
            : this(AppointmentType.Normal)
        {
        }

        public Appointment(AppointmentType type)
        {
            Type = type;
            RecurrenceInfo = AppointmentType.Pattern == type ? new RecurrenceInfo() : null;
            CustomFields = new Dictionary<string, object>();
        }

        public AppointmentType Type { get; private set; }

        public string Subject { get; set; }

        public string Location { get; set; }

        public string Description { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool AllDay { get; set; }

        public RecurrenceInfo RecurrenceInfo { get; private set; }

        public Dictionary<string, object> CustomFields { get; private set; }
    }

    public class PersistentObjectCancelEventArgs : EventArgs
    {
        public PersistentObjectCancelEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; private set; }
    }
}
