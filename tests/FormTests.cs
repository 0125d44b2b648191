/*
 * Exercises the form base classes through small subclasses. EditForm derives from FormMultiple and
 * overrides its prompt and data hooks, so each test picks an answer through a field and counts the
 * hook calls. Dialog checks what FormDialog does on a plain Show. GridForm checks that a grid's
 * column layout is saved and restored. Each test shows its form, pumps messages with
 * Application.DoEvents where the form has to react, and closes or disposes the form at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Brisalin.IBOSS.PRD.Basics.BaseControls;
using Brisalin.IBOSS.PRD.Basics.Library;
using Brisalin.WinForm.Utilities;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Each override returns a field instead of asking the user, so a test sets DirtyAnswer or
        /// AddAgain first and then reads Saved, Refreshed or Queried to see which hooks ran.
        /// </summary>
        private class EditForm : FormMultiple
        {
            public readonly BtnButton Button = new BtnButton();
            public readonly DataGridView Grid = new DataGridView();
            public DialogResult DirtyAnswer = DialogResult.Yes;
            public bool AddAgain = true;
            public int Saved, Refreshed, Queried;

            /// <summary>
            /// formCode goes straight to the base class; the SetData test reads it back through
            /// FormCode.
            /// </summary>
            public EditForm(string formCode = null) : base(formCode)
            {
                // Both controls sit on pnlBack so the DoAsync test can see whether the form locks
                // them during a call.
                pnlBack.Controls.Add(Button);
                pnlBack.Controls.Add(Grid);
            }

            /// <summary>
            /// Exposes the base class's strip: Items[0] holds a message while a call runs, and the
            /// text of Items[1] ends in a count.
            /// </summary>
            public SsrAsyncStatusStrip Strip { get { return ssrAsyncStatusStrip; } }
            protected override DialogResult ShowMessageOnDirtyClose() { return DirtyAnswer; }
            protected override bool SetDataToOther() { Saved++; return true; }
            protected override bool ShowMessageOnAddSucceed() { return AddAgain; }
            public override void ClearConditions() { Refreshed++; }
            protected override bool QueryDataFromOther() { Queried++; return true; }
        }

        /// <summary>
        /// Records Modal from inside OnShown, then closes itself so that Show can return.
        /// </summary>
        private class Dialog : FormDialog
        {
            public bool WasModal;
            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                WasModal = Modal;
                // Close is queued rather than called directly, so it runs after the shown handling
                // returns; the test calls Show and expects Modal to be true.
                BeginInvoke(new Action(Close));
            }
        }

        private class GridForm : FormMultiple
        {
            /// <summary>
            /// The grid name, the form name and IsSaveDataGridViewSetting are fixed, so a second
            /// GridForm lines up with the layout the first one left behind.
            /// </summary>
            public readonly C_DataGridView Grid = new C_DataGridView { Name = "grdOrders", IsSaveDataGridViewSetting = true };

            public GridForm()
            {
                Name = "OrderForm";
                Grid.Columns.Add("Code", "Code");
                Grid.Columns.Add("Name", "Name");
                Grid.Columns.Add("Note", "Note");
                pnlBack.Controls.Add(Grid);
            }
        }

        [Fact]
        public void DoAsyncRunsOffTheUiThreadWithControlsLocked()
        {
            var form = new EditForm();
            form.Show();
            Application.DoEvents();
            int uiThread = Thread.CurrentThread.ManagedThreadId;
            // The flags start at the opposite of the expected results, so an assertion passes only
            // if the queued check really ran.
            bool buttonEnabled = true, gridEnabled = true, communicating = false, second = true, ended = false;
            form.AsyncEnd += (s, e) => ended = e.AsyncResult;
            // The queued action runs on the UI thread while DoAsync is still waiting for its
            // worker, so it sees the form in its locked state.
            form.AsyncBegin += (s, e) => form.BeginInvoke(new Action(() =>
            {
                buttonEnabled = form.Button.Enabled;
                gridEnabled = form.Grid.Enabled;
                communicating = form.Strip.Items[0].Text.Length > 0;
                // A second DoAsync while one is running is expected to return false.
                second = form.DoAsync(() => 0, out int ignored);
                // Close is asked for in the middle of the call; the test expects the form to be
                // left undisposed.
                form.Close();
            }));

            int worker;
            // The worker sleeps for 300 ms so the queued check runs before it finishes, and it
            // returns its own thread id through the out parameter.
            Assert.True(form.DoAsync(() => { Thread.Sleep(300); return Thread.CurrentThread.ManagedThreadId; }, out worker));
            Assert.NotEqual(uiThread, worker);
            Assert.False(buttonEnabled || gridEnabled || second);
            Assert.True(communicating && ended);
            Assert.False(form.IsDisposed);
            Assert.True(form.Button.Enabled && form.Grid.Enabled);
            Assert.Equal("", form.Strip.Items[0].Text);
            // One finished call leaves the count text ending in "1", and RefreshData sets it back
            // to "0".
            Assert.EndsWith("1", form.Strip.Items[1].Text);
            form.RefreshData();
            Assert.EndsWith("0", form.Strip.Items[1].Text);

            // Setting Cancel in AsyncBegin stops the call before it starts, and DoAsync returns
            // false.
            form.AsyncBegin += (s, e) => e.Cancel = true;
            Assert.False(form.DoAsync(() => 1, out int cancelled));
            form.Dispose();
        }

        [Fact]
        public void CancelAsyncStopsTheWait()
        {
            var form = new EditForm();
            form.Show();
            // CancelAsync is queued from AsyncBegin, so it arrives while DoAsync is waiting on the
            // 2000 ms worker.
            form.AsyncBegin += (s, e) => form.BeginInvoke(new Action(form.CancelAsync));
            Assert.False(form.DoAsync(() => { Thread.Sleep(2000); return 1; }, out int result));
            Assert.True(form.AsyncCanecled);
            form.Dispose();
        }

        [Fact]
        public void EscClosesUnlessCancelButtonOrTurnedOff()
        {
            var form = new EditForm();
            form.Show();
            form.CloseOnEsc = false;
            // With CloseOnEsc off, Escape leaves the form open; once it is on, Escape closes and
            // disposes the form with DialogResult Cancel.
            TestHost.Send(form, TestHost.WM_KEYDOWN, (int)Keys.Escape);
            Assert.False(form.IsDisposed);
            form.CloseOnEsc = true;
            TestHost.Send(form, TestHost.WM_KEYDOWN, (int)Keys.Escape);
            Assert.True(form.IsDisposed);
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
        }

        [Fact]
        public void DirtyCloseAsksAndSaves()
        {
            // Cancel at the dirty prompt keeps the form open. Yes saves through SetDataToOther
            // once, sets the result to OK and takes the form out of FormFactory.Forms, which is
            // why the form is added there first.
            var form = new EditForm { DirtyAnswer = DialogResult.Cancel };
            FormFactory.Forms.Add(form);
            form.Show();
            form.Dirty = true;
            form.Close();
            Assert.False(form.IsDisposed);
            form.DirtyAnswer = DialogResult.Yes;
            form.Close();
            Assert.True(form.IsDisposed);
            Assert.Equal(1, form.Saved);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.DoesNotContain(form, FormFactory.Forms);
        }

        [Fact]
        public void SetDataFollowsTheFormType()
        {
            // In Add mode, SetData asks ShowMessageOnAddSucceed; true clears the conditions and
            // keeps the form open, and false closes it with OK.
            var form = new EditForm("F001") { FormType = FormType.Add };
            form.Show();
            Assert.Equal("F001", form.FormCode);
            Assert.True(form.QueryData());
            Assert.Equal(1, form.Queried);

            Assert.True(form.SetData());
            Assert.False(form.IsDisposed);
            Assert.Equal(1, form.Refreshed);

            form.AddAgain = false;
            Assert.True(form.SetData());
            Assert.True(form.IsDisposed);
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        [Fact]
        public void StatusStripCanBeHidden()
        {
            var form = new EditForm();
            // Checked before Show, so hiding the strip only needs to take it out of Controls and
            // does not need a window handle.
            Assert.Contains(form.Strip, form.Controls.Cast<Control>());
            form.ShowStatusStrip = false;
            Assert.DoesNotContain(form.Strip, form.Controls.Cast<Control>());
            form.Dispose();
        }

        [Fact]
        public void DialogShowsModally()
        {
            var dialog = new Dialog();
            // Show rather than ShowDialog; the Dialog subclass still expects Modal to be true.
            dialog.Show();
            Assert.True(dialog.WasModal);
        }

        /// <summary>
        /// Widths and visibility; Mono's DataGridView does not move DisplayIndex as set.
        /// </summary>
        private static string Layout(DataGridView grid)
        {
            // A three-column grid at the default width gives, for example,
            // "Code100True;Name100True;Note100True".
            return string.Join(";", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name + c.Width + c.Visible));
        }

        [Fact]
        public void GridLayoutComesBackWhenTheFormOpensAgain()
        {
            // A new temporary folder on each run means no layout from an earlier run is read; the
            // folder is deleted at the end.
            GridSettingManager.SettingFolder = Path.Combine(Path.GetTempPath(), "GridSetting" + Guid.NewGuid().ToString("N"));
            var form = new GridForm();
            form.Show();
            Application.DoEvents();
            string original = Layout(form.Grid);
            form.Grid.Columns["Code"].Width = 150;
            form.Grid.Columns["Name"].Visible = false;
            string changed = Layout(form.Grid);
            Assert.NotEqual(original, changed);
            // Closing is the step the test expects to save the changed width and visibility.
            form.Close();

            form = new GridForm();
            // Before Show, the new form still has the default layout, so the saved one is applied
            // only once the form is shown.
            Assert.Equal(original, Layout(form.Grid));
            form.Show();
            Application.DoEvents();
            Assert.Equal(changed, Layout(form.Grid));
            form.Close();
            Directory.Delete(GridSettingManager.SettingFolder, true);
        }
    }
}
