using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// Panel扩展控件（FormBase 的背景面板）
    /// </summary>
    [ToolboxBitmap(typeof(Panel))]
    public class PnlPanel : Panel, IDKControl
    {
    }
}
