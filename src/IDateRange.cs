/*
 * Three contracts of the same shape for the two ends of a date, date-time or time range: a
 * nullable value, lower and upper bounds, and ValueChanged and Validated events, which a range
 * control can react to. The enums choose when such a range checks its ends and in which unit its
 * span is measured.
 */
using System;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 日期范围（DtrDateRange）的开始、结束日期控件
    /// </summary>
    public interface IDateRange
    {
        DateTime? Value { get; set; }
        DateTime MinDate { get; set; }
        DateTime MaxDate { get; set; }
        event EventHandler ValueChanged;
        event EventHandler Validated;
    }

    /// <summary>
    /// 日期时间范围（DtrDateTimeRange）的开始、结束日期时间控件
    /// </summary>
    public interface IDateTimeRange
    {
        DateTime? Value { get; set; }
        DateTime MinDate { get; set; }
        DateTime MaxDate { get; set; }
        event EventHandler ValueChanged;
        event EventHandler Validated;
    }

    /// <summary>
    /// 时间范围（DtrTimeRange）的开始、结束时间控件，由使用本库的程序提供
    /// </summary>
    public interface ITimeRange
    {
        /// <summary>
        /// The time contract uses TimeSpan, with MinTime and MaxTime in place of dates.
        /// </summary>
        TimeSpan? Value { get; set; }
        TimeSpan MinTime { get; set; }
        TimeSpan MaxTime { get; set; }
        event EventHandler ValueChanged;
        event EventHandler Validated;
    }

    /// <summary>
    /// 日期范围的自动验证方式
    /// </summary>
    public enum DateTimeRangeAutoCheck
    {
        None,
        OnValidated,
        OnValueChanged
    }

    /// <summary>
    /// 日期范围单位
    /// </summary>
    public enum DateRangeUnit
    {
        Year,
        Month,
        Day
    }

    /// <summary>
    /// 日期时间范围单位
    /// </summary>
    public enum DateTimeRangeUnit
    {
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Second,
        Millisecond
    }
}
