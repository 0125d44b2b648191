/*
 * Checks the simpler controls on a shown form. It covers the button's image and its async disable
 * and restore, shared async handling for check box, radio button, link label and tree view, the
 * label's must-input colour, and the collapsible group box with the controls it moves. It also
 * covers tree node expand images and the border colour picked from error and must-input state.
 * Each test builds its controls, shows them through TestHost where focus or handles matter, and
 * asserts what a user would see.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class SimpleControlsTests
    {
        [Fact]
        public void ButtonImageFollowsStateAndAsyncRestoresFocus()
        {
            var button = new BtnButton();
            using (TestHost.Show(button))
            {
                // The background image already has its 85 by 30 size once the button is shown.
                Assert.Equal(new Size(85, 30), button.BackgroundImage.Size);
                button.Focus();
                bool doFocus = true;
                // With the button focused, BeginAsync clears doFocus; it is passed by ref so one
                // flag can go through a batch of controls.
                button.BeginAsync(ref doFocus);
                Assert.False(doFocus);
                Assert.False(button.Enabled);
                Assert.NotNull(button.BackgroundImage);
                button.EndAsync();
                Assert.True(button.Enabled);
                Assert.True(button.Focused);
            }
        }

        [Fact]
        public void AsyncDisablesAndRestoresCheckRadioLinkAndTree()
        {
            var check = new ChkCheckBox();
            // The radio starts disabled, so the test shows that EndAsync brings back the earlier
            // Enabled value rather than forcing true.
            var radio = new RdoRadioButton { Enabled = false };
            var link = new LklLinkLabel();
            var tree = new TvwTreeView();
            Assert.True(link.AutoSize);
            using (TestHost.Show(check, radio, link, tree))
            {
                // A first Begin and End cycle on the tree, then moving focus to the check box,
                // ensures the tree's later EndAsync does not take focus back.
                tree.Focus();
                bool doFocus = true;
                tree.BeginAsync(ref doFocus);
                tree.EndAsync();
                check.Focus();
                doFocus = true;
                // One doFocus flag passes through the batch in order, and the focused check box
                // comes first.
                foreach (IAsyncControl control in new IAsyncControl[] { check, radio, link, tree })
                    control.BeginAsync(ref doFocus);
                Assert.False(check.Enabled || radio.Enabled || link.Enabled || tree.Enabled);
                foreach (IAsyncControl control in new IAsyncControl[] { check, radio, link, tree })
                    control.EndAsync();
                Assert.True(check.Enabled && link.Enabled && tree.Enabled);
                Assert.True(check.Focused);
                Assert.False(radio.Enabled);
            }
        }

        [Fact]
        public void LabelShowsMustInputColourAndClears()
        {
            // ForeColor is set before MustInput in the initializer, so green is the colour
            // MustInput replaces and turning it off brings back.
            var label = new LblLabel { Text = "Name", ForeColor = Color.Green, MustInput = true };
            Assert.Equal(Color.FromArgb(155, 39, 39), label.ForeColor);
            label.MustInput = false;
            Assert.Equal(Color.Green, label.ForeColor);
            label.ClearValue();
            Assert.Equal("", label.Text);
        }

        [Fact]
        public void CollapsibleGroupBoxCollapsesExpandsAndMovesLinkedControls()
        {
            var group = new GrpCollapsible { Text = "Query", Top = 0, Height = 200, Width = 200 };
            var below = new Button { Top = 210, Left = 10 };
            var other = new Button { Top = 260, Left = 10 };
            using (TestHost.Show(group, below, other))
            {
                // Cancelling the linking event for other keeps it in place while below still
                // moves.
                group.GroupBoxCollapseLinking += (s, e) => e.Cancel = e.Linked == other;
                group.Collapse();
                Assert.True(group.Collapsed);
                Assert.Equal(group.Font.Height + 3, group.Height);
                // Collapsing shrinks the box to its font height plus 3; the text read through
                // GroupBox carries the arrow mark, although Text was set as plain Query.
                Assert.Equal("Query ▲", ((GroupBox)group).Text);
                // Linked controls move up by the height lost. With a font height of 12 the box
                // becomes 15 high, so below goes from 210 to 210 − 185 = 25.
                Assert.Equal(210 - (200 - group.Height), below.Top);
                Assert.Equal(260, other.Top);

                group.Expand();
                Assert.Equal(200, group.Height);
                Assert.Equal("Query ▼", ((GroupBox)group).Text);
                Assert.Equal(210, below.Top);

                // Setting the height while expanded makes 300 the height that later restores
                // return to.
                group.Height = 300;
                group.CollapseLinked = false;
                group.Collapse();
                Assert.Equal(210, below.Top);
                // below is placed flush with the collapsed bottom; with CollapseLinked on again,
                // Expand pushes it down by the height gained, keeping it flush.
                below.Top = group.Bottom;
                group.CollapseLinked = true;
                group.Expand();
                Assert.Equal(group.Bottom, below.Top);

                // The earlier linking handler is still attached, but this one cancels the collapse
                // itself, so neither Collapsed nor the 300 height changes.
                group.GroupBoxCollapsing += (s, e) => e.Cancel = true;
                group.Collapse();
                Assert.False(group.Collapsed);
                Assert.Equal(300, group.Height);
            }
        }

        [Fact]
        public void TreeNodeTakesExpandImagesWhenExpanded()
        {
            // Expanding swaps in the expand image indexes; collapsing puts ImageIndex back to -1,
            // a plain node's default.
            var tree = new TvwTreeView { ExpandImageIndex = 1, ExpandSelectedImageIndex = 2 };
            var root = tree.Nodes.Add("root");
            root.Nodes.Add("child");
            using (TestHost.Show(tree))
            {
                root.Expand();
                Assert.Equal(1, root.ImageIndex);
                Assert.Equal(2, root.SelectedImageIndex);
                root.Collapse();
                Assert.Equal(-1, root.ImageIndex);
            }
        }

        [Fact]
        public void BorderColourPutsErrorBeforeMustInputFocusAndHover()
        {
            var box = new TxtZipCode { MustInput = true };
            Assert.Equal(Color.FromArgb(155, 39, 39), BorderColorPaint.GetBorderColor(box, false, false));
            box.Text = "012345";
            // The zip fails its pattern with DKC_0004 and the border turns red. With the second
            // argument true it falls back to the must-input colour unless InputErrorAlert is
            // Always.
            box.ValidateData();
            Assert.Equal(ControlErrorCode.DKC_0004, box.ErrorCode);
            Assert.Equal(Color.Red, BorderColorPaint.GetBorderColor(box, false, false));
            Assert.Equal(Color.FromArgb(155, 39, 39), BorderColorPaint.GetBorderColor(box, true, false));
            box.InputErrorAlert = InputErrorAlert.Always;
            Assert.Equal(Color.Red, BorderColorPaint.GetBorderColor(box, true, false));

            // A missing-input error, DKC_0001, shows in the must-input colour rather than red.
            box.Text = "";
            box.ValidateData();
            Assert.Equal(ControlErrorCode.DKC_0001, box.ErrorCode);
            Assert.Equal(Color.FromArgb(155, 39, 39), BorderColorPaint.GetBorderColor(box, false, false));

            box.MustInput = false;
            // Without MustInput, the third argument true gives Blue or Pink by the second
            // argument, and both false give null, so no colour is chosen.
            Assert.Equal(Color.Blue, BorderColorPaint.GetBorderColor(box, true, true));
            Assert.Equal(Color.Pink, BorderColorPaint.GetBorderColor(box, false, true));
            Assert.Null(BorderColorPaint.GetBorderColor(box, false, false));
        }
    }
}
