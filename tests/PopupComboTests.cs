/*
 * Tests the drop-down controls built on PopupComboBox. CkcCheckedComboBox uses a
 * CalCheckAllListBox as its drop-down and FtcFilterComboBox uses an FtlFilterListBox; each test
 * casts DropDownControl to reach the list. Typed characters are fed through ChildWndProc as if
 * they came from the combo's edit box, and keys for the list go to its FilterTextBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class PopupComboTests
    {
        /// <summary>
        /// The standard Win32 message number for a left button press.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x0201;

        /// <summary>
        /// Adds nothing, so the base class is used before any drop-down control has been given to
        /// it.
        /// </summary>
        private class BarePopup : PopupComboBox
        {
        }

        /// <summary>
        /// Builds one WM_CHAR per character and hands it to ChildWndProc with a null sender,
        /// pumping messages after each character so the filter list keeps up.
        /// </summary>
        private static void TypeIntoEdit(CmbComboBox combo, string text)
        {
            foreach (char c in text)
            {
                var m = Message.Create(combo.Handle, TestHost.WM_CHAR, (IntPtr)c, IntPtr.Zero);
                combo.ChildWndProc(null, ref m);
                Application.DoEvents();
            }
        }

        private static void PressKey(Control control, Keys key)
        {
            TestHost.Send(control, TestHost.WM_KEYDOWN, (int)key);
        }

        [Fact]
        public void CheckedComboOpensOnClickAndShowsCheckedTexts()
        {
            var combo = new CkcCheckedComboBox { DisplayMember = "NAME", ValueMember = "CODE", CDItemName = "Fruit" };
            using (TestHost.Show(combo))
            {
                combo.DataSource = TestHost.Fruits();
                combo.MustInput = true;
                Assert.False(combo.ValidateData());
                // The first press opens the drop-down and the second closes it; checking items
                // updates the combo's text and clears the MustInput error that ValidateData set.
                TestHost.Send(combo, WM_LBUTTONDOWN);
                Assert.True(combo.DropDownControl.Visible);

                var list = (CalCheckAllListBox)combo.DropDownControl;
                Assert.Equal(new CalCheckAllListBox().Height, list.Height);
                list.SetItemChecked(0, true);
                list.SetItemChecked(2, true);
                Assert.Equal("Apple, Cherry", combo.Text);
                Assert.False(combo.HasError);
                Assert.Equal(new object[] { "A", "C" }, combo.CheckedValues);

                TestHost.Send(combo, WM_LBUTTONDOWN);
                Assert.False(combo.DropDownControl.Visible);
            }
        }

        [Fact]
        public void FilterComboTakesTheFilteredItemOnEnter()
        {
            var combo = new FtcFilterComboBox { DisplayMember = "NAME", ValueMember = "CODE" };
            using (TestHost.Show(combo))
            {
                combo.DataSource = TestHost.Fruits();
                var list = (FtlFilterListBox)combo.DropDownControl;
                // Typing opens the filter list and copies the text into its filter; Enter on the
                // selected item puts value B and text Banana into the combo.
                TypeIntoEdit(combo, "an");
                Assert.True(list.Visible);
                Assert.Equal(new FtlFilterListBox().Height, list.Height);
                Assert.Equal("an", list.FilterText);
                Assert.Equal(1, list.Items.Count);
                list.SelectedIndex = 0;
                PressKey(list.FilterTextBox, Keys.Enter);
                Assert.False(list.Visible);
                Assert.Equal("B", combo.SelectedValue);
                Assert.Equal("Banana", combo.Text);
            }
        }

        [Fact]
        public void FilterComboKeepsTypedTextOrCancels()
        {
            var combo = new FtcFilterComboBox { AllowCustomerInput = true };
            using (TestHost.Show(combo))
            {
                combo.Items.AddRange(new object[] { "one", "two" });
                var list = (FtlFilterListBox)combo.DropDownControl;
                // The "\b" removes the last typed character, so the filter is "x.y" and nothing
                // matches. With AllowCustomerInput, Enter keeps the typed text.
                TypeIntoEdit(combo, "x.yz\b");
                Assert.Equal("x.y", list.FilterText);
                Assert.Equal(0, list.Items.Count);
                PressKey(list.FilterTextBox, Keys.Enter);
                Assert.Equal("x.y", combo.Text);

                combo.SelectedIndex = 1;
                TypeIntoEdit(combo, "o");
                // Escape after typing closes the list and puts back the earlier selection, "two".
                PressKey(list.FilterTextBox, Keys.Escape);
                Assert.False(list.Visible);
                Assert.Equal("two", combo.Text);

                combo.Items.Add("three");
                combo.SelectedIndex = 2;
                // Opening the list is expected to select the combo's current item in it.
                combo.ShowDropDown();
                Assert.Equal("three", list.SelectedItem);
            }
        }

        [Fact]
        public void PopupBoxTakesFontAndColourBeforeItsControlIsGiven()
        {
            var bare = new BarePopup();
            var other = new TextBox();
            using (TestHost.Show(other, bare))
            {
                other.Focus();
                // Font and colour are set while another control has focus; the box must not take
                // focus.
                bare.Font = new Font(bare.Font.FontFamily, 12);
                bare.BackColor = Color.Linen;
                Assert.False(bare.Focused);
            }
        }
    }
}
