/*
 * Runs the example order form through a real message loop and checks that it is visible when shown
 * and disposed after closing.
 */
using System;
using System.Windows.Forms;
using Brisalin.WinForm.Controls.Example;
using Xunit;

namespace Brisalin.WinForm.Controls.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ExampleFormRunsShowsAndCloses()
        {
            var form = new OrderForm();
            bool shown = false;
            form.Shown += (s, e) =>
            {
                // Read inside Shown, the one point where the form is up and the loop is still
                // running.
                shown = form.Visible;
                form.Close();
            };
            Application.Run(form);
            Assert.True(shown);
            Assert.True(form.IsDisposed);
        }
    }
}
