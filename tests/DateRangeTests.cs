/*
 * xUnit tests for the range controls, which keep a begin and an end value in order and within a
 * maximum span and move the other end when one end breaks the rule. They cover checking on
 * Validated, on each ValueChanged and not at all; spans in months, hours and minutes; refusal of
 * one control as both ends; and time ranges fed by a minimal ITimeRange.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class DateRangeTests
    {
        private static DateTime D(int month, int day)
        {
            return new DateTime(2024, month, day);
        }

        [Fact]
        public void DateRangeMovesTheOtherEndOnValidated()
        {
            var begin = new DtpDate();
            var end = new DtpDate();
            var other = new TextBox();
            var range = new DtrDateRange { BeginDateTime = begin, EndDateTime = end };
            using (TestHost.Show(other, begin, end))
            {
                begin.Value = D(5, 10);
                end.Focus();
                // While end still has focus nothing changes; moving focus raises Validated, and
                // begin drops to the new end.
                end.Value = D(5, 1);
                Assert.Equal(D(5, 10), begin.Value);
                other.Focus();
                Application.DoEvents();
                Assert.Equal(D(5, 1), begin.Value);

                // With a 2-month limit, setting begin to 1/15 pulls end in from 5/1 to 3/15.
                range.MaxTimeSpan = 2;
                range.RangeUnit = DateRangeUnit.Month;
                begin.Focus();
                begin.Value = D(1, 15);
                Assert.Equal(D(5, 1), end.Value);
                other.Focus();
                Application.DoEvents();
                Assert.Equal(D(3, 15), end.Value);
            }
        }

        [Fact]
        public void DateRangeChecksOnValueChangedOrNotAtAll()
        {
            var begin = new DtpMonth();
            var end = new DtpMonth();
            var range = new DtrDateRange { AutoCheck = DateTimeRangeAutoCheck.OnValueChanged, MaxTimeSpan = 2, RangeUnit = DateRangeUnit.Month };
            range.BeginDateTime = begin;
            range.EndDateTime = end;
            // Handing the end control in as begin is ignored, and begin keeps its control.
            range.BeginDateTime = end;
            Assert.Same(begin, range.BeginDateTime);

            begin.Value = D(1, 1);
            end.Value = D(6, 1);
            // With OnValueChanged the check runs at once: 1/1 to 6/1 spans five months, so begin
            // moves up to 4/1, two months before the end.
            Assert.Equal(D(4, 1), begin.Value);
            begin.Value = D(8, 1);
            Assert.Equal(D(8, 1), end.Value);
            end.Value = D(12, 1);
            Assert.Equal(D(10, 1), begin.Value);

            range.AutoCheck = DateTimeRangeAutoCheck.None;
            end.Value = D(2, 1);
            Assert.Equal(D(10, 1), begin.Value);
            range.AutoCheck = DateTimeRangeAutoCheck.OnValidated;
            // Switching checking back on checks at once: the end of 2/1 is before the begin of
            // 10/1, so it is raised to 10/1.
            Assert.Equal(D(10, 1), end.Value);
        }

        [Fact]
        public void DateTimeRangeKeepsTheSpanInHours()
        {
            var begin = new DtpDateTime();
            var end = new DtpDateTimeM();
            var range = new DtrDateTimeRange { AutoCheck = DateTimeRangeAutoCheck.OnValueChanged, BeginDateTime = begin, EndDateTime = end };
            range.EndDateTime = begin;
            Assert.Same(end, range.EndDateTime);
            range.MaxTimeSpan = 3;
            range.RangeUnit = DateTimeRangeUnit.Hour;
            begin.Value = new DateTime(2024, 5, 1, 8, 0, 0);
            end.Value = new DateTime(2024, 5, 1, 18, 0, 0);
            // With a 3-hour limit, an 18:00 end pulls begin from 8:00 to 15:00.
            Assert.Equal(new DateTime(2024, 5, 1, 15, 0, 0), begin.Value);
            end.Value = new DateTime(2024, 5, 1, 9, 0, 0);
            Assert.Equal(new DateTime(2024, 5, 1, 9, 0, 0), begin.Value);

            range.AutoCheck = DateTimeRangeAutoCheck.None;
            end.Value = new DateTime(2024, 5, 1, 8, 0, 0);
            range.AutoCheck = DateTimeRangeAutoCheck.OnValidated;
            Assert.Equal(new DateTime(2024, 5, 1, 9, 0, 0), end.Value);
        }

        /// <summary>
        /// A time picker as the library's caller hands it in.
        /// </summary>
        private class TimePicker : ITimeRange
        {
            private TimeSpan? _value;
            public TimeSpan? Value
            {
                get { return _value; }
                set { _value = value; if (ValueChanged != null) ValueChanged(this, EventArgs.Empty); }
            }
            public TimeSpan MinTime { get; set; }
            public TimeSpan MaxTime { get; set; }
            public event EventHandler ValueChanged;
            public event EventHandler Validated;
            /// <summary>
            /// Raises Validated as a focus change would; Value raises ValueChanged on every set.
            /// </summary>
            public void Leave()
            {
                if (Validated != null) Validated(this, EventArgs.Empty);
            }
        }

        [Fact]
        public void TimeRangeHoldsTheSpanWithinTheDay()
        {
            var begin = new TimePicker();
            var end = new TimePicker();
            var range = new DtrTimeRange { BeginDateTime = begin, EndDateTime = end, MaxTimeSpan = 2 };
            begin.Value = TimeSpan.FromHours(9);
            end.Value = TimeSpan.FromHours(13);
            // Without an AutoCheck setting this range waits for Validated, so the 4-hour gap stays
            // until end.Leave; the limit of 2 then acts as hours and begin becomes 11:00.
            Assert.Equal(TimeSpan.FromHours(9), begin.Value);
            end.Leave();
            Assert.Equal(TimeSpan.FromHours(11), begin.Value);

            begin.Value = TimeSpan.FromHours(23);
            begin.Leave();
            // A 23:00 begin after a 13:00 end raises the end to 23:00.
            Assert.Equal(TimeSpan.FromHours(23), end.Value);

            end.Value = TimeSpan.FromHours(1);
            end.Leave();
            Assert.Equal(TimeSpan.FromHours(1), begin.Value);

            range.RangeUnit = TimeRangeUnit.Minute;
            end.Value = TimeSpan.FromMinutes(1);
            begin.Value = TimeSpan.FromMinutes(1);
            end.Value = TimeSpan.FromHours(22);
            end.Leave();
            // In minutes, the 22:00 end leaves begin 2 minutes back, at 21:58.
            Assert.Equal(new TimeSpan(21, 58, 0), begin.Value);

            range.AutoCheck = DateTimeRangeAutoCheck.None;
            end.Value = TimeSpan.FromHours(20);
            range.AutoCheck = DateTimeRangeAutoCheck.OnValueChanged;
            // Turning on OnValueChanged checks at once, so the 20:00 end is raised to begin's
            // 21:58.
            Assert.Equal(new TimeSpan(21, 58, 0), end.Value);
        }
    }
}
