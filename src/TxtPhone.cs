/*
 * Landline text box whose Rejected pattern lets through only digits, spaces, hyphens and
 * parentheses.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 固定电话号码文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtPhone : TextBoxCodeBase
    {
        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtPhone 类实例。
        /// </summary>
        public TxtPhone()
        {
            this.Rejected = @"[^0-9 \-()]";
        }

        #endregion
    }
}
