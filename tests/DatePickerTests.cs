/*
 * xUnit tests for the date pickers shown on a host form. They cover the empty start, how each
 * picker type rounds its value and formats its text, keyboard clearing, must-input validation, the
 * async state switch, and a paint message on the up-down picker. Most tests place a TextBox beside
 * the pickers so focus has somewhere to go.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class DatePickerTests
    {
        private static readonly DateTime Moment = new DateTime(2024, 3, 31, 14, 35, 27);

        /// <summary>
        /// Feeds a WM_KEYDOWN through the control's pre-processing, the way a key press arrives,
        /// then pumps queued messages.
        /// </summary>
        private static void PressKey(Control control, Keys key)
        {
            var m = Message.Create(control.Handle, TestHost.WM_KEYDOWN, (IntPtr)(int)key, IntPtr.Zero);
            control.PreProcessControlMessage(ref m);
            Application.DoEvents();
        }

        [Fact]
        public void PickersStartEmptyAndRoundTheirValues()
        {
            var date = new DtpDate();
            var dateTime = new DtpDateTime();
            var minutes = new DtpDateTimeM();
            var month = new DtpMonth();
            using (TestHost.Show(new TextBox(), date, dateTime, minutes, month))
            {
                Assert.Null(date.Value);
                Assert.Equal("", date.Text);
                Assert.Null(date.BeginTime);

                // The chained assignment gives all four pickers the same moment, so the asserts
                // show each one's rounding: date only, full value, seconds dropped, and first of
                // the month.
                date.Value = dateTime.Value = minutes.Value = month.Value = Moment;
                Assert.Equal(Moment.Date, date.Value);
                Assert.Equal(Moment, dateTime.Value);
                Assert.Equal(new DateTime(2024, 3, 31, 14, 35, 0), minutes.Value);
                Assert.Equal(new DateTime(2024, 3, 1), month.Value);
                Assert.Equal("2024-03-31 14:35", minutes.Text);
                Assert.Equal("2024-03", month.Text);

                Assert.Equal(Moment.Date, dateTime.BeginTime);
                // EndTime is the last second of the value's day.
                Assert.Equal(new DateTime(2024, 3, 31, 23, 59, 59), dateTime.EndTime);
                Assert.Equal("20240331143527", dateTime.DateText);
                date.DateText = "20240105";
                Assert.Equal(new DateTime(2024, 1, 5), date.Value);
                // A hyphenated string is not taken, so the value from 20240105 stays.
                date.DateText = "2024-01-06";
                Assert.Equal(new DateTime(2024, 1, 5), date.Value);
            }
        }

        [Fact]
        public void BackOrDeleteEmptiesAndMustInputValidates()
        {
            var date = new DtpDate { MustInput = true, Value = Moment };
            var fixedDate = new DtpDate { AllowNull = false };
            using (TestHost.Show(new TextBox(), date, fixedDate))
            {
                Assert.True(date.ValidateData());
                date.Focus();
                PressKey(date, Keys.Delete);
                Assert.Null(date.Value);
                // Clearing a must-input picker leaves it with the must-input error code.
                Assert.Equal(ControlErrorCode.DKC_0001, date.ErrorCode);
                Assert.False(date.ValidateData());

                date.Value = Moment;
                PressKey(date, Keys.Back);
                Assert.Null(date.Value);

                // With AllowNull false the picker starts with a value, and neither a null
                // assignment nor Delete empties it.
                Assert.NotNull(fixedDate.Value);
                fixedDate.Value = null;
                PressKey(fixedDate, Keys.Delete);
                Assert.NotNull(fixedDate.Value);
            }
        }

        [Fact]
        public void AsyncAndClearValue()
        {
            var date = new DtpDateTime { Value = Moment };
            using (TestHost.Show(date, new TextBox()))
            {
                date.Focus();
                bool doFocus = true;
                date.BeginAsync(ref doFocus);
                Assert.False(date.Enabled);
                // BeginAsync disables the focused picker and clears doFocus.
                Assert.False(doFocus);
                date.EndAsync();
                Assert.True(date.Enabled);
                date.ClearValue();
                Assert.Null(date.Value);
            }
        }

        [Fact]
        public void UpDownPickerRunsThroughTheUser32StandIn()
        {
            var picker = new DtpDateTime { ShowUpDown = true, Value = Moment };
            using (TestHost.Show(picker))
            {
                // 0x000F is WM_PAINT; the value must survive the paint path.
                TestHost.Send(picker, 0x000F);
                Assert.Equal(Moment, picker.Value);
            }
        }
    }
}
