using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brisalin.WinForm.Controls.Tests
{
    /// <summary>
    /// Puts controls on a shown form, as a program using the library would.
    /// </summary>
    internal static class TestHost
    {
        public static Form Show(params Control[] controls)
        {
            var form = new Form();
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }
    }
}
