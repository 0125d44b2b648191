/*
 * Tests ScbSearchBox and ScbSearch2Box, whose overrides of CreatSearchForm return a SearchForm. A
 * click on the search button or a call to ShowSearchForm passes the typed texts to that form
 * through SetConditions. The test then calls Pick, which closes the form the same way a user's
 * pick would, and the assertions read the rows that came back into the box's text, values and
 * events. Rows builds the DataTable that Pick returns.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class SearchBoxTests
    {
        /// <summary>
        /// A search form as the library's caller makes one.
        /// </summary>
        private class SearchForm : Form, ISearchBoxForm
        {
            /// <summary>
            /// Created once, so Properties hands back the same instance on every read.
            /// </summary>
            private readonly ExtendedProperties _properties = new ExtendedProperties();
            public string PKMember { get; set; }
            public bool MultiSelect { get; set; }
            public PurviewType PurviewType { get; set; }
            public ExtendedProperties Properties { get { return _properties; } }
            public DataTable CheckedData { get; set; }
            public object[] Conditions;
            public int Refreshed;

            public void SetConditions(object[] conditions)
            {
                Conditions = conditions;
            }

            public void RefreshData()
            {
                Refreshed++;
            }

            public void Pick(DialogResult result, DataTable rows)
            {
                // CheckedData and DialogResult are set before FormClosed is raised, so anything
                // handling that event sees the final pick.
                CheckedData = rows;
                DialogResult = result;
                Hide();
                OnFormClosed(new FormClosedEventArgs(CloseReason.UserClosing));
            }
        }

        private class SearchBox : ScbSearchBox
        {
            /// <summary>
            /// box.SearchForm returns the form made here, which is why the tests can cast it to
            /// SearchForm.
            /// </summary>
            protected override ISearchBoxForm CreatSearchForm()
            {
                return new SearchForm();
            }

            /// <summary>
            /// Gives the tests access to the protected SetError.
            /// </summary>
            public void Fail(ControlErrorCode code)
            {
                SetError(true, code);
            }
        }

        private class Search2Box : ScbSearch2Box
        {
            protected override ISearchBoxForm CreatSearchForm()
            {
                return new SearchForm();
            }
        }

        /// <summary>
        /// ID is the 1-based row number: Rows("C1", "C2") gives (1, C1, Name C1) and (2, C2, Name
        /// C2).
        /// </summary>
        private static DataTable Rows(params string[] codes)
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("CUST_CODE");
            table.Columns.Add("NAME");
            foreach (string code in codes)
                table.Rows.Add(table.Rows.Count + 1, code, "Name " + code);
            return table;
        }

        private static Button SearchButton(ScbSearchBox box)
        {
            // Single throws unless the box holds exactly one Button.
            return box.Controls.OfType<Button>().Single();
        }

        [Fact]
        public void TypedTextGoesToTheSearchFormAndPickedRowsComeBack()
        {
            // CUST_CODE fills the condition text, NAME gives SearchedValue, and PKMember ID gives
            // CheckedPKMembers.
            var box = new SearchBox { EditReadOnly = false, DisplayMember = "CUST_CODE", ValueMember = "NAME" };
            var form = (SearchForm)box.SearchForm;
            form.PKMember = "ID";
            using (TestHost.Show(box))
            {
                int textChanges = 0, searched = 0;
                box.TextValueChanged += (s, e) => textChanges++;
                box.SearchedItemChanged += (s, e) => searched++;
                // Typing "c1" raises TextValueChanged once per character, so 2, and marks the
                // value as coming from user input.
                TestHost.Type(box.Condition, "c1");
                Assert.Equal(SearchBoxValueFrom.UserInput, box.ValueFrom);
                Assert.Equal(2, textChanges);

                SearchButton(box).PerformClick();
                Assert.True(form.Visible);
                // The form receives the typed text plus "" for the second condition.
                Assert.Equal(new object[] { "c1", "" }, form.Conditions);

                // An OK pick shows CUST_CODE, takes NAME as the value and ID 1 as the key, and
                // raises SearchedItemChanged once.
                form.Pick(DialogResult.OK, Rows("C1"));
                Assert.Equal("C1", box.Condition.Text);
                Assert.Equal(SearchBoxValueFrom.SearchForm, box.ValueFrom);
                Assert.Equal("Name C1", box.SearchedValue);
                Assert.Equal("C1", box.SearchedItem["CUST_CODE"]);
                Assert.Equal(new object[] { 1 }, box.CheckedPKMembers);
                Assert.Equal(1, searched);

                // A Cancel pick leaves the earlier result in place.
                form.Pick(DialogResult.Cancel, Rows("C9"));
                Assert.Equal("C1", box.Condition.Text);

                box.MultiSelect = true;
                // In multi-select mode the codes are joined with ", " and each NAME goes into
                // CheckedValues.
                form.Pick(DialogResult.OK, Rows("C1", "C2"));
                Assert.Equal("C1, C2", box.Condition.Text);
                Assert.Equal(new object[] { "Name C1", "Name C2" }, box.CheckedValues);
                box.InitValue("M02", "Kaneko Mori");
                Assert.Equal("Kaneko Mori", box.SearchedValue);

                // An OK pick with no rows clears the text and sets SearchedItem to null.
                form.Pick(DialogResult.OK, Rows());
                Assert.Equal("", box.Condition.Text);
                Assert.Null(box.SearchedItem);
            }
        }

        [Fact]
        public void InitValueReadOnlyValidationAndAsync()
        {
            var box = new SearchBox { DisplayMember = "NAME", CDItemName = "Customer" };
            var form = (SearchForm)box.SearchForm;
            using (TestHost.Show(box, new TextBox()))
            {
                // InitValue takes a text and a value and marks the source as InitValue.
                box.InitValue("Acme", 7);
                Assert.Equal(SearchBoxValueFrom.InitValue, box.ValueFrom);
                Assert.Equal("Acme", box.SearchedText);
                Assert.Equal(7, box.SearchedValue);

                SearchButton(box).PerformClick();
                // A search started from an InitValue text leaves Conditions null; the Cancel pick
                // with null rows just closes the form.
                Assert.Null(form.Conditions);
                form.Pick(DialogResult.Cancel, null);

                box.Condition.Focus();
                // Delete in the condition box clears both the text and the value.
                TestHost.Send(box.Condition, TestHost.WM_KEYDOWN, (int)Keys.Delete);
                Assert.Equal("", box.Condition.Text);
                Assert.Null(box.SearchedValue);

                // The error set through Fail is replaced by DKC_0001 once ValidateData runs with
                // MustInput on an empty box.
                box.Fail(ControlErrorCode.DKC_0004);
                Assert.True(box.HasError);
                Assert.Equal(ControlErrorCode.DKC_0004, box.ErrorCode);

                box.MustInput = true;
                Assert.False(box.ValidateData());
                Assert.Equal(ControlErrorCode.DKC_0001, box.ErrorCode);
                box.InitValue("Acme", 7);
                box.ClearValue();
                Assert.Equal("", box.Text);

                // ReadOnly disables the search button, and so does the time between BeginAsync and
                // EndAsync.
                box.ReadOnly = true;
                Assert.False(SearchButton(box).Enabled);
                box.ReadOnly = false;
                bool doFocus = false;
                box.BeginAsync(ref doFocus);
                Assert.False(SearchButton(box).Enabled);
                box.EndAsync();
                Assert.True(SearchButton(box).Enabled);
            }
        }

        [Fact]
        public void SecondFieldShowsTheSecondColumn()
        {
            // DisplayMember2 NAME fills the second field, and Text2 is sent to the form as the
            // second condition.
            var box = new Search2Box { EditReadOnly = false, DisplayMember = "CUST_CODE", DisplayMember2 = "NAME" };
            var form = (SearchForm)box.SearchForm;
            using (TestHost.Show(box))
            {
                box.Text = "c";
                box.Text2 = "n";
                box.ShowSearchForm();
                Assert.Equal(new object[] { "c", "n" }, form.Conditions);
                // A box with the default search form must not throw when ShowSearchForm is called.
                Assert.Null(Record.Exception(() => new ScbSearch2Box().ShowSearchForm()));
                form.Pick(DialogResult.OK, Rows("C3"));
                Assert.Equal("Name C3", box.Text2);
                Assert.Equal("Name C3", box.SearchedText2);

                // The four-argument InitValue takes text, value, second text and second value.
                box.InitValue("C4", 4, "Name C4", 40);
                Assert.Equal("Name C4", box.Text2);
                Assert.Equal("Name C4", box.SearchedText2);

                // The box holds exactly two text fields, and ReadOnly switches both of them on and
                // off together.
                var fields = box.Controls.OfType<TextBox>().ToArray();
                Assert.Equal(2, fields.Length);
                box.ReadOnly = true;
                Assert.True(fields.All(f => f.ReadOnly));
                box.ReadOnly = false;
                Assert.All(fields, f => Assert.False(f.ReadOnly));
            }
        }
    }
}
