using System;

namespace TORTEZA.SysMessagingItems
{
    public enum RecType
    {
        REC_DAILY,
        REC_WEEKLY,
        REC_MONTHLY,
        REC_YEARLY,
    }

    /// <summary>
    /// RecMonthNth repeats on the nth weekday of the month; RecMonth on a day of the month.
    /// </summary>
    public enum RecSubType
    {
        RecMonth,
        RecMonthNth,
    }

    /// <summary>
    /// Where an occurrence that falls on a weekend is moved.
    /// </summary>
    public enum MoveRecurrence
    {
        MOV_NONE,
        MOV_BACKWARD,
        MOV_FORWARD,
        MOV_DOUBLE,
        MOV_NEXT,
    }

    /// <summary>
    /// The repeat rule of a calendar entry. RecurrencePattern says which of the four pattern
    /// objects is read.
    /// </summary>
    public class Recurrence
    {
        public RecType RecurrencePattern { get; set; }
        public DailyRecurrence DailyRecurrence { get; set; }
        public WeeklyRecurrence WeeklyRecurrence { get; set; }
        public MonthlyRecurrence MonthlyRecurrence { get; set; }
        public YearlyRecurrence YearlyRecurrence { get; set; }
        public MoveRecurrence MoveRecurrence { get; set; }
        public DateTime RecurrenceStartDate { get; set; }
        public DateTime RecurrenceEndDate { get; set; }
    }

    /// <summary>
    /// Occurrence is the number of repeats, Interval the step between them, RepeatforUnit the
    /// unit of Occurrence; empty means the pattern's own unit.
    /// </summary>
    public class DailyRecurrence
    {
        public int Occurrence { get; set; }
        public int Interval { get; set; }
        public string RepeatforUnit { get; set; }
        public bool NoEndDate { get; set; }
    }

    public class WeeklyRecurrence : DailyRecurrence
    {
        /// <summary>
        /// The days the entry repeats on, "0" (Sunday) to "6" (Saturday).
        /// </summary>
        public string[] WeekDays { get; set; }
    }

    public class MonthlyRecurrence : DailyRecurrence
    {
        public RecSubType RecSubType { get; set; }
        public int DayOfMonth { get; set; }
        public string Week_Day { get; set; }
    }

    public class YearlyRecurrence : DailyRecurrence
    {
    }
}
