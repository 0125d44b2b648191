/*
 * Checks TxtTextBox and its specialised boxes through typing, pasting and assignment. It covers
 * rejected characters and MaxLength, the error codes ValidateData sets, multi-line text, per-box
 * filters and patterns, and the next number TxtCodeNo gives.
 */
using System.Windows.Forms;
using Brisalin.Utilities;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class TextBoxTests
    {
        [Fact]
        public void RejectedCharactersNeverEnterTypedOrPasted()
        {
            var box = new TxtTextBox { RejectedChars = "[0-9]", MaxLength = 6 };
            using (TestHost.Show(box, new TextBox()))
            {
                TestHost.Type(box, "a1b2c");
                Assert.Equal("abc", box.Text);
                // Rejected characters go before the length limit: d3e4fgh becomes defgh, and after
                // abc only three of the six places remain, giving def.
                TestHost.Paste(box, "d3e4fgh");
                Assert.Equal("abcdef", box.Text);

                box.Text = "";
                // PasteText is the text after rejected characters are removed: x9y arrives as xy
                // and is cancelled, while z9 arrives as z and is kept.
                box.TextPaste += (s, e) => e.Cancel = e.PasteText == "xy";
                TestHost.Paste(box, "x9y");
                Assert.Equal("", box.Text);
                TestHost.Paste(box, "z9");
                Assert.Equal("z", box.Text);
            }
        }

        [Fact]
        public void ValidateDataSetsErrorCodes()
        {
            var box = new TxtTextBox { CDItemName = "Name", MustInput = true, MinLength = 3, RegularExpression = "^[a-z]+$" };
            Assert.False(box.ValidateData());
            Assert.Equal(ControlErrorCode.DKC_0001, box.ErrorCode);
            Assert.Equal("Name必须输入。", box.ErrorMessage);

            // Assigning Text revalidates without a ValidateData call: two letters under MinLength
            // 3 give DKC_0002.
            box.Text = "ab";
            Assert.True(box.HasError);
            Assert.Equal(ControlErrorCode.DKC_0002, box.ErrorCode);
            Assert.Equal("Name的长度不能少于3位。", box.ErrorMessage);

            box.Text = "abC";
            Assert.Equal(ControlErrorCode.DKC_0004, box.ErrorCode);

            box.Text = "abc";
            Assert.True(box.ValidateData());
            Assert.False(box.HasError);
            Assert.Equal(ControlErrorCode.DKC_0000, box.ErrorCode);

            // A custom error overrides a passing state with DKC_C001 and its message until
            // ClearCustomerError is called.
            box.SetCustomerError(true, "taken");
            Assert.Equal(ControlErrorCode.DKC_C001, box.ErrorCode);
            Assert.Equal("taken", box.ErrorMessage);
            box.ClearCustomerError();
            // Emptying the text brings back DKC_0001, and AppendText revalidates just as assigning
            // Text does.
            box.ClearValue();
            Assert.Equal("", box.Text);
            Assert.Equal(ControlErrorCode.DKC_0001, box.ErrorCode);
            box.AppendText("abc");
            Assert.False(box.HasError);
        }

        [Fact]
        public void RemarksKeepLinesAndDropRejected()
        {
            string nl = System.Environment.NewLine;
            // The newline counts toward MaxLength, so ab, newline, cdef is cut to ab, newline, cd.
            var remarks = new TxtRemarks { MaxLength = 4 + nl.Length };
            remarks.Text = "ab" + nl + "cdef";
            Assert.Equal("ab" + nl + "cd", remarks.Text);
            // A single-line box keeps only the text before the first newline.
            var line = new TxtTextBox { Text = "ab" + nl + "cd" };
            Assert.Equal("ab", line.Text);
        }

        [Fact]
        public void CodeBoxesFilterCaseAndPattern()
        {
            var code = new TxtCode();
            var zip = new TxtZipCode();
            var phone = new TxtPhone();
            var email = new TxtEmail();
            var id = new TxtIDCard();
            var passport = new TxtPassport();
            var digital = new TxtDigital();
            using (TestHost.Show(code, zip, phone, email, id, passport, digital))
            {
                // TxtCode upper-cases and drops the hyphen, TxtPassport upper-cases and drops the
                // space, and TxtDigital keeps digits only.
                TestHost.Type(code, "ab-1");
                Assert.Equal("AB1", code.Text);
                TestHost.Type(passport, "e1 2");
                Assert.Equal("E12", passport.Text);
                TestHost.Type(digital, "1a2");
                Assert.Equal("12", digital.Text);
                phone.Text = "(010) 123-4x";
                Assert.Equal("(010) 123-4", phone.Text);

                // Zip text is cut to six characters, and 012345 has that length but fails the
                // pattern.
                zip.Text = "1000801";
                Assert.Equal("100080", zip.Text);
                Assert.True(zip.ValidateData());
                zip.Text = "012345";
                Assert.Equal(ControlErrorCode.DKC_0004, zip.ErrorCode);

                email.Text = "Some.One@example.com";
                Assert.Equal("Some.One@example.com", email.Text);
                Assert.True(email.ValidateData());
                email.Text = "someone@";
                Assert.False(email.ValidateData());

                // The trailing x is upper-cased as typed; a ten-character value is too short and
                // gives DKC_0002.
                TestHost.Type(id, "11010519491231002x");
                Assert.Equal("11010519491231002X", id.Text);
                Assert.True(id.ValidateData());
                id.Text = "1101051949";
                Assert.Equal(ControlErrorCode.DKC_0002, id.ErrorCode);
            }
        }

        [Fact]
        public void CodeNoGivesTheNextNumber()
        {
            // The digit run is incremented with its width kept, so 007 gives 008.
            var box = new TxtCodeNo { Text = "AB007" };
            Assert.Equal("AB008", box.GetNextCodeNo());
            box.Text = "X-999-Y";
            // Overflow widens the run from 999 to 1000; with arguments 1 and true it wraps to 000
            // at the same width.
            Assert.Equal("X-1000-Y", box.GetNextCodeNo());
            Assert.Equal("X-000-Y", box.GetNextCodeNo(1, true));
            box.Text = "{A}007";
            Assert.Equal("{A}008", box.GetNextCodeNo());
            box.Text = "ABC";
            // With no digits there is no next number, so the result is null.
            Assert.Null(box.GetNextCodeNo());
        }
    }
}
