/*
 * Holds shared literals for the controls: group box expand and collapse marks, list and
 * number-format separators and characters, date-time format strings, a timer interval, day
 * boundaries, and border and label colours. It also defines the event data passed when an
 * asynchronous operation ends.
 */
using System;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    internal static class Constant
    {
        public const string GB_CLOSING_MARK = "▲";
        public const string GB_OPENING_MARK = "▼";

        /// <summary>
        /// Displayed text joins multiple items with a comma and a space, while stored values use a
        /// bare comma.
        /// </summary>
        public const string MULTIPLE_TEXT_SEPARATOR = ", ";
        public const string MULTIPLE_VALUE_SEPARATOR = ",";

        public const string S_NEGATIVE = "-";
        public const string S_POINT = ".";
        public const string S_COMMA = ",";
        public const string S_SPACE = " ";
        public const string S_WELL = "#";
        public const string S_0 = "0";

        public const char C_0 = '0';
        public const char C_9 = '9';
        public const char C_WELL = '#';
        public const char C_NEGATIVE = '-';
        public const char C_POINT = '.';
        public const char C_COMMA = ',';
        public const char C_SPACE = ' ';

        public const string DATETIME_FORMAT_YYYYMMDDHHMMSS = "yyyy-MM-dd HH:mm:ss";
        public const string DATETIME_FORMAT_YYYYMMDDHHMM = "yyyy-MM-dd HH:mm";
        public const string DATETIME_FORMAT_YYYYMMDD = "yyyy-MM-dd";
        public const string DATETIME_FORMAT_YYYYMM = "yyyy-MM";
        public const string DATETIME_FORMAT_HHMMSS = "HH:mm:ss";
        public const string DATETIME_FORMAT_HHMM = "HH:mm";

        /// <summary>
        /// 时间控件-计时器的时间间隔
        /// </summary>
        public const int TIMER_INTERVAL = 1000;

        /// <summary>
        /// 今天：开始时间
        /// </summary>
        public static readonly TimeSpan TimeSpanBeginDay = new TimeSpan(0);
        /// <summary>
        /// 今天：结束时间
        /// </summary>
        public static readonly TimeSpan TimeSpanEndDay = new TimeSpan(863990000000);

        public static readonly Color LABEL_FORECOLOR_MUSTINPUT = Color.FromArgb(155, 39, 39);

        public static readonly Color BORDERCOLOR_DEFAULT = Color.Transparent;
        public static readonly Color BORDERCOLOR_ENTER = Color.Blue;
        public static readonly Color BORDERCOLOR_MOUSEOVER = Color.Pink;
        /// <summary>
        /// Uses the same RGB as LABEL_FORECOLOR_MUSTINPUT, so a required field's label and its
        /// border match.
        /// </summary>
        public static readonly Color BORDERCOLOR_MUSTINPUT_EMPT = Color.FromArgb(155, 39, 39);
        public static readonly Color BORDERCOLOR_ERROR = Color.Red;
    }

    /// <summary>
    /// Carries the end state of an asynchronous run as a boolean AsyncResult and an arbitrary
    /// Result object.
    /// </summary>
    public class AsyncEndEventArgs : EventArgs
    {
        public object Result { get; set; }
        public bool AsyncResult { get; set; }

        public AsyncEndEventArgs(bool asyncResult, object result)
        {
            this.AsyncResult = asyncResult;
            this.Result = result;
        }
    }
}
