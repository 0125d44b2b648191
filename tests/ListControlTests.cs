/*
 * Checks the library's list-type controls in two set-ups: bound to TestHost.Fruits() with
 * DisplayMember NAME and ValueMember CODE, or filled with plain items. The tests cover selection
 * and wrap-around, InitValue, MustInput validation with ControlErrorCode.DKC_0001 and its message,
 * ClearValue, and locking between BeginAsync and EndAsync. TestHost.Show hosts the controls for
 * the length of a using block, so they have handles while the assertions run.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class ListControlTests
    {
        [Fact]
        public void ListBoxBoundAndUnbound()
        {
            // AutoNullData adds an entry whose value is DBNull, which here is item 0 of the 4
            // bound items.
            var list = new LstListBox { DisplayMember = "NAME", ValueMember = "CODE", AutoNullData = true, CDItemName = "Fruit" };
            var plain = new LstListBox();
            using (TestHost.Show(list, plain))
            {
                list.DataSource = TestHost.Fruits();
                Assert.Equal(4, list.Items.Count);
                Assert.Equal(DBNull.Value, list.GetItemValue(list.Items[0]));

                // For Durian, InitValue returns non-null and Text gains a suffix after the name;
                // the call for Banana returns null.
                Assert.NotNull(list.InitValue("Durian", "D"));
                Assert.Equal("D", list.SelectedValue);
                Assert.Equal("Durian【停用】", list.Text);
                Assert.Null(list.InitValue("Banana", "B"));
                Assert.Equal(3, list.SelectedIndex);

                // Two steps forward from index 3 are expected to land on 0, wrapping past the last
                // entry.
                list.SelectNextItem(true);
                list.SelectNextItem(true);
                Assert.Equal(0, list.SelectedIndex);

                plain.Items.AddRange(new object[] { "x", "y" });
                // With MustInput set, clearing the selection to -1 is turned into index 0, and one
                // step back from 0 wraps to the last item, 1.
                plain.MustInput = true;
                plain.SelectedIndex = -1;
                Assert.Equal(0, plain.SelectedIndex);
                plain.SelectPrevItem(true);
                Assert.Equal(1, plain.SelectedIndex);
                Assert.True(plain.ValidateData());
                // With MustInput set and no items, validation fails with DKC_0001.
                var empty = new LstListBox { MustInput = true };
                Assert.False(empty.ValidateData());
                Assert.Equal(ControlErrorCode.DKC_0001, empty.ErrorCode);
                // On an unbound list, InitValue is expected to select "z" even though "z" was not
                // among the items.
                plain.InitValue("z", "z");
                Assert.Equal("z", plain.SelectedItem);

                bool doFocus = false;
                // The list is disabled between BeginAsync and EndAsync; doFocus is passed by ref,
                // and the test only sets it.
                list.BeginAsync(ref doFocus);
                Assert.False(list.Enabled);
                list.EndAsync();
                Assert.True(list.Enabled);
                // ClearValue is expected to select index 0 rather than -1.
                list.ClearValue();
                Assert.Equal(0, list.SelectedIndex);
            }
        }

        [Fact]
        public void ComboBoxBoundAndUnbound()
        {
            var combo = new CmbComboBox { DisplayMember = "NAME", ValueMember = "CODE", AutoNullData = true };
            var plain = new CmbComboBox { CanClearSelect = true };
            // A ReadOnly DropDownList is used to check that key and wheel input do not move the
            // selection.
            var locked = new CmbComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ReadOnly = true };
            using (TestHost.Show(combo, plain, locked))
            {
                locked.Items.AddRange(new object[] { "x", "y" });
                locked.SelectedIndex = 0;
                TestHost.Send(locked, TestHost.WM_CHAR, 'y');
                // 0x020A is WM_MOUSEWHEEL; the high word 0xFF88 is -120, one notch, and the
                // selection must stay at index 0.
                TestHost.Send(locked, 0x020A, unchecked((int)0xFF880000));
                Assert.Equal(0, locked.SelectedIndex);

                combo.DataSource = TestHost.Fruits();
                Assert.Equal(4, combo.Items.Count);
                // After InitValue with -2, the selection is index 4 with value D, so Durian is the
                // fifth entry; next from 4 wraps to 0 and back from 0 wraps to 4.
                combo.InitValue("Durian", "D", -2);
                Assert.Equal(4, combo.SelectedIndex);
                Assert.Equal("D", combo.SelectedValue);
                combo.SelectNextItem(true);
                Assert.Equal(0, combo.SelectedIndex);
                combo.SelectPrevItem(true);
                Assert.Equal(4, combo.SelectedIndex);

                plain.Items.AddRange(new object[] { "x", "y" });
                plain.SelectedIndex = 1;
                // With CanClearSelect, one step past the last item clears the selection to -1
                // instead of wrapping.
                plain.SelectNextItem(true);
                Assert.Equal(-1, plain.SelectedIndex);
                plain.MustInput = true;
                Assert.False(plain.ValidateData());
                Assert.Equal(ControlErrorCode.DKC_0001, plain.ErrorCode);

                // A combo that was ReadOnly before BeginAsync stays ReadOnly after EndAsync. A
                // combo that was not is made ReadOnly only for the call, so the lock puts back the
                // state it found.
                plain.ReadOnly = true;
                bool doFocus = false;
                plain.BeginAsync(ref doFocus);
                plain.EndAsync();
                Assert.True(plain.ReadOnly);
                combo.BeginAsync(ref doFocus);
                Assert.True(combo.ReadOnly);
                combo.EndAsync();
                Assert.False(combo.ReadOnly);

                // ClearValue selects 0 while MustInput is set and -1 once it is cleared.
                plain.ClearValue();
                Assert.Equal(0, plain.SelectedIndex);
                plain.MustInput = false;
                plain.ClearValue();
                Assert.Equal(-1, plain.SelectedIndex);
            }
        }

        [Fact]
        public void CheckedListBoxRaisesItemCheckedAndJoinsTexts()
        {
            var list = new CklCheckedListBox { DisplayMember = "NAME", ValueMember = "CODE" };
            using (TestHost.Show(list))
            {
                list.DataSource = TestHost.Fruits();
                int raised = 0;
                // Checking by index and checking by value each raise ItemChecked once, which gives
                // 2.
                list.ItemChecked += (s, e) => raised++;
                list.SetItemChecked(0, true);
                list.SetItemCheckedByValue(true, "C");
                Assert.Equal(2, raised);
                Assert.Equal(new[] { "Apple", "Cherry" }, list.CheckedTexts);
                Assert.Equal(new object[] { "A", "C" }, list.CheckedValues);
                // The text form joins names with ", " and the value form joins codes with ",":
                // "Apple, Cherry" and "A,C".
                Assert.Equal("Apple, Cherry", list.CheckedText);
                Assert.Equal("A,C", list.CheckedValue);

                var empty = new CklCheckedListBox { MustInput = true };
                Assert.False(empty.ValidateData());
                Assert.Equal(ControlErrorCode.DKC_0001, empty.ErrorCode);
                list.ClearValue();
                Assert.Empty(list.CheckedItems);
            }
        }

        [Fact]
        public void CheckAllBoxFollowsItemsAndRestoresPartialChecking()
        {
            // ThreeState lets CheckedState report a partial check: one of three items unchecked
            // gives Indeterminate, none checked gives Unchecked, and two of three gives
            // Indeterminate again.
            var list = new CalCheckAllListBox { DisplayMember = "NAME", ValueMember = "CODE", ThreeState = true };
            using (TestHost.Show(list))
            {
                list.DataSource = TestHost.Fruits();
                list.SetAllItemsChecked(true);
                Assert.Equal(3, list.CheckedItems.Count);
                list.SetItemChecked(1, false);
                Assert.Equal(CheckState.Indeterminate, list.CheckedState);
                list.SetItemChecked(0, false);
                list.SetItemChecked(2, false);
                Assert.Equal(CheckState.Unchecked, list.CheckedState);
                list.SetItemChecked(0, true);
                list.SetItemChecked(2, true);
                Assert.Equal(CheckState.Indeterminate, list.CheckedState);

                // Setting CheckedState writes back to the items. Checked checks all three,
                // Indeterminate brings back the last partial set (A and C), and Unchecked clears
                // every item.
                list.CheckedState = CheckState.Checked;
                Assert.Equal(3, list.CheckedItems.Count);
                list.CheckedState = CheckState.Indeterminate;
                Assert.Equal(new object[] { "A", "C" }, list.CheckedValues);
                list.CheckedState = CheckState.Unchecked;
                Assert.Empty(list.CheckedItems);

                // The two boxes set CDItemName before and after MustInput; the message is the item
                // name plus the same fixed text either way.
                var sizes = new CalCheckAllListBox { CDItemName = "Sizes", MustInput = true };
                sizes.ValidateData();
                Assert.Equal("Sizes必须输入。", sizes.ErrorMessage);
                var named = new CalCheckAllListBox { MustInput = true, CDItemName = "Colours" };
                named.ValidateData();
                Assert.Equal("Colours必须输入。", named.ErrorMessage);
            }
        }

        [Fact]
        public void FilterListBoxNarrowsAndClears()
        {
            var bound = new FtlFilterListBox { DisplayMember = "NAME", ValueMember = "CODE" };
            var plain = new FtlFilterListBox();
            using (TestHost.Show(bound, plain))
            {
                bound.DataSource = TestHost.Fruits();
                // Typing "an" into the filter box leaves one item.
                TestHost.Type(bound.FilterTextBox, "an");
                Assert.Equal(1, bound.Items.Count);
                // Each of these characters must be matched as plain text, leaving 0 items rather
                // than acting as a pattern; a null filter brings back all 3.
                foreach (string literal in new[] { "%", "*", "[", "]", "'" })
                {
                    bound.FilterText = literal;
                    Assert.Equal(0, bound.Items.Count);
                }
                bound.FilterText = null;
                Assert.Equal(3, bound.Items.Count);

                plain.Items.AddRange(new object[] { "one", "two", "three" });
                // On an unbound list, "t" keeps "two" and "three", and an empty filter restores
                // all three items.
                plain.FilterText = "t";
                Assert.Equal(2, plain.Items.Count);
                plain.FilterText = "";
                Assert.Equal(3, plain.Items.Count);

                // Same message format as the check-all box, built from CDItemName.
                var colours = new FtlFilterListBox { CDItemName = "Colour", MustInput = true };
                colours.ValidateData();
                Assert.Equal("Colour必须输入。", colours.ErrorMessage);
            }
        }

        [Fact]
        public void FlagBoxReadsAndKeepsOneChecked()
        {
            var flag = new ChkFlagCheckBox();
            // While MustInput is off, every enum value reads back as it was set.
            foreach (FlagCheckBoxChecked value in Enum.GetValues(typeof(FlagCheckBoxChecked)))
            {
                flag.FlagBoxChecked = value;
                Assert.Equal(value, flag.FlagBoxChecked);
            }
            flag.ClearValue();
            Assert.Equal(FlagCheckBoxChecked.None, flag.FlagBoxChecked);
            // Turning MustInput on changes None to All, a later None is refused, and moving from
            // Yes to No ends on No, so one box stays checked.
            flag.MustInput = true;
            Assert.Equal(FlagCheckBoxChecked.All, flag.FlagBoxChecked);
            flag.FlagBoxChecked = FlagCheckBoxChecked.None;
            Assert.Equal(FlagCheckBoxChecked.All, flag.FlagBoxChecked);
            flag.FlagBoxChecked = FlagCheckBoxChecked.Yes;
            flag.FlagBoxChecked = FlagCheckBoxChecked.No;
            Assert.Equal(FlagCheckBoxChecked.No, flag.FlagBoxChecked);
            bool doFocus = false;
            // The flag box is disabled between BeginAsync and EndAsync.
            flag.BeginAsync(ref doFocus);
            Assert.False(flag.Enabled);
            flag.EndAsync();
            Assert.True(flag.Enabled);
        }
    }
}
