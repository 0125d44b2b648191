/*
 * Covers TxtNumerical and TxtMoney. The tests check which typed keys are accepted, how DNumber's
 * integer and decimal digit counts limit input, how MinValue and MaxValue clamp DataValue, and how
 * separators and decimal places change with focus. A second control is usually shown next to the
 * box so focus can move away and trigger the leave-time formatting. The last tests check
 * ConvertUtility.GetAmoutInWords and DNumberConverter directly.
 */
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Brisalin.Utilities;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class NumericBoxTests
    {
        [Fact]
        public void OnlyDigitsSignAndAllowedPointEnter()
        {
            var box = new TxtNumerical();
            var other = new TextBox();
            using (TestHost.Show(box, other))
            {
                // "-12a3.4" becomes "-1,234": the letter is dropped, and so is the point, since
                // the default number allows no decimals; the separator appears as the user types.
                TestHost.Type(box, "-12a3.4");
                Assert.Equal("-1,234", box.Text);
                Assert.Equal(-1234m, box.DataValue);

                box.Text = "";
                // DNumber(5, 2) allows two decimal places, so "12.5" shows padded as "12.50", and
                // DataValue is 12.5 after focus leaves.
                box.Number = new DNumber(5, 2);
                TestHost.Type(box, "12.5");
                Assert.Equal("12.50", box.Text);
                other.Focus();
                Assert.Equal(12.5m, box.DataValue);

                // With AllowNegative off, the minus key is refused and only "5" goes in.
                box.AllowNegative = false;
                box.Text = "";
                TestHost.Type(box, "-5");
                Assert.Equal("5.00", box.Text);
            }
        }

        [Fact]
        public void NumberAndLimitInputKindLimitTheDigits()
        {
            // DNumber(3, 2) allows three integer digits, so Integer input stops at "123", shown
            // with two decimals.
            var box = new TxtNumerical { Number = new DNumber(3, 2), LimitInputKind = LimitInputKind.Integer };
            using (TestHost.Show(box, new TextBox()))
            {
                TestHost.Type(box, "12345");
                Assert.Equal("123.00", box.Text);
                box.Text = "";
                // The Decimal kind stops at two decimals: "1.234" becomes "1.23".
                box.LimitInputKind = LimitInputKind.Decimal;
                TestHost.Type(box, "1.234");
                Assert.Equal("1.23", box.Text);
                // NoFocus leaves the decimals unpadded while the box has focus.
                box.ShowDecimalPlaces = ShowDigitalKind.NoFocus;
                box.Text = "";
                TestHost.Type(box, "123.4");
                Assert.Equal("123.4", box.Text);

                // The largest value DNumber(3, 2) allows is 999.99, so 123456 is clamped to it.
                box.DataValue = 123456m;
                Assert.Equal(999.99m, box.DataValue);
                // An undefined LimitInputKind such as 8 reads back as Decimal.
                box.LimitInputKind = (LimitInputKind)8;
                Assert.Equal(LimitInputKind.Decimal, box.LimitInputKind);
            }
        }

        [Fact]
        public void RangeClampsValuesAndRefusesKeysWhenLimited()
        {
            var box = new TxtNumerical { MaxValue = 500, MinValue = 10 };
            using (TestHost.Show(box, new TextBox()))
            {
                // DataValue is clamped into [10, 500]: 1234 becomes 500 and 3 becomes 10.
                box.DataValue = 1234;
                Assert.Equal(500m, box.DataValue);
                box.DataValue = 3;
                Assert.Equal(10m, box.DataValue);

                box.Text = "";
                // Range refuses any key that would leave the value out of range. "5" is below the
                // minimum of 10; with the minimum at 0, "6" and "60" are accepted but "600" is
                // above 500, so the box shows "60".
                box.LimitInputKind = LimitInputKind.Range;
                TestHost.Type(box, "5");
                Assert.Equal("", box.Text);
                box.MinValue = 0;
                TestHost.Type(box, "600");
                Assert.Equal("60", box.Text);
                // In a ReadOnly box, Backspace leaves the text as it was.
                box.ReadOnly = true;
                box.Select(2, 0);
                TestHost.Send(box, TestHost.WM_KEYDOWN, (int)Keys.Back);
                Assert.Equal("60", box.Text);
            }
        }

        [Fact]
        public void SeparatorAndDecimalPlacesFollowFocus()
        {
            // With both options on NoFocus, the unfocused box shows "1,234.50" and the focused one
            // "1234.50"; a typed "7.5" is padded to "7.50" only on leave.
            var box = new TxtNumerical { Number = new DNumber(10, 2), ThousandsSeparator = ShowDigitalKind.NoFocus, ShowDecimalPlaces = ShowDigitalKind.NoFocus };
            var other = new TextBox();
            using (TestHost.Show(other, box))
            {
                other.Focus();
                box.DataValue = 1234.5m;
                Assert.Equal("1,234.50", box.Text);
                box.Focus();
                Application.DoEvents();
                Assert.Equal("1234.50", box.Text);
                box.Text = "";
                TestHost.Type(box, "7.5");
                Assert.Equal("7.5", box.Text);
                other.Focus();
                Application.DoEvents();
                Assert.Equal("7.50", box.Text);

                // Always keeps the separator even while the box has focus.
                box.ThousandsSeparator = ShowDigitalKind.Always;
                box.DataValue = 1234567m;
                box.Focus();
                Application.DoEvents();
                Assert.Equal("1,234,567.00", box.Text);
            }
        }

        [Fact]
        public void NumericValidationAndClear()
        {
            var box = new TxtNumerical { CDItemName = "Qty", MustInput = true };
            // Checked before the box is shown: MustInput with no value fails with DKC_0001, and 5
            // passes.
            Assert.False(box.ValidateData());
            Assert.Equal(ControlErrorCode.DKC_0001, box.ErrorCode);
            box.DataValue = 5;
            Assert.True(box.ValidateData());
            using (TestHost.Show(box))
            {
                box.Focus();
                box.SelectAll();
                // Key-down plus the backspace character clears the selected text, and the box
                // reports the error at once, without a separate ValidateData call.
                TestHost.Send(box, TestHost.WM_KEYDOWN, (int)Keys.Back);
                TestHost.Send(box, TestHost.WM_CHAR, 8);
                Assert.Equal("", box.Text);
                Assert.True(box.HasError);
                box.DataValue = 5;
                // ClearValue leaves DataValue null, not 0.
                box.ClearValue();
                Assert.Null(box.DataValue);
            }
        }

        [Fact]
        public void MoneyShowsAmountAndWords()
        {
            var money = new TxtMoney { Number = new DNumber(10, 2) };
            var other = new TextBox();
            using (TestHost.Show(money, other))
            {
                // GetAmoutInWords returns null while the box is empty; once a value is typed and
                // focus has left, it returns the words for that value.
                Assert.Null(money.GetAmoutInWords());
                TestHost.Type(money, "1234.56");
                other.Focus();
                Application.DoEvents();
                Assert.Equal("1,234.56", money.Text);
                Assert.Equal("壹仟贰佰叁拾肆元伍角陆分", money.GetAmoutInWords());
            }
        }

        /// <summary>
        /// The cases cover zero, an amount with cents only, zeros inside a number and across the 亿
        /// and 万 groups, a trailing 整 after a whole-yuan or jiao amount, and a leading 负 for a
        /// negative amount.
        /// </summary>
        [Theory]
        [InlineData("0", "零元整")]
        [InlineData("0.05", "伍分")]
        [InlineData("10", "壹拾元整")]
        [InlineData("1001.5", "壹仟零壹元伍角整")]
        [InlineData("100000001.01", "壹亿零壹元零壹分")]
        [InlineData("20300000", "贰仟零叁拾万元整")]
        [InlineData("-3.2", "负叁元贰角整")]
        public void AmountInWords(string amount, string words)
        {
            Assert.Equal(words, ConvertUtility.GetAmoutInWords(decimal.Parse(amount)));
        }

        [Fact]
        public void DNumberConvertsFromAndToText()
        {
            var converter = new DNumberConverter();
            // Text in the form "a, b" parses to a DNumber; blank text gives null, and
            // ConvertToString writes the same ", " form.
            Assert.Equal(new DNumber(3, 2), converter.ConvertFromString("3, 2"));
            Assert.Null(converter.ConvertFromString(" "));
            Assert.Equal("4, 1", converter.ConvertToString(new DNumber(4, 1)));
            // The InstanceDescriptor form, used for designer code generation, rebuilds an equal
            // DNumber when invoked.
            var descriptor = (InstanceDescriptor)converter.ConvertTo(new DNumber(4, 1), typeof(InstanceDescriptor));
            Assert.Equal(new DNumber(4, 1), descriptor.Invoke());
            Assert.Equal(999.99m, new DNumber(3, 2).ToDecimal());
        }
    }
}
