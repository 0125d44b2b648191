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
                Assert.Equal(new Size(85, 30), button.BackgroundImage.Size);
                button.Focus();
                bool doFocus = true;
                button.BeginAsync(ref doFocus);
                Assert.False(doFocus);
                Assert.False(button.Enabled);
                Assert.NotNull(button.BackgroundImage);
                button.EndAsync();
                Assert.True(button.Enabled);
                Assert.True(button.Focused);
            }
        }
    }
}
