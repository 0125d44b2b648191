using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 数字文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtNumerical : TextBoxNumerical
    {
        /// <summary>
        /// 初始化一个新的 TxtNumerical 类实例。
        /// </summary>
        public TxtNumerical()
        {
        }
    }
}
