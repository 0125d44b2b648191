/*
 * Passport-number text box whose base Rejected pattern covers any character other than ASCII
 * letters and digits.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 通行证号文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtPassport : TextBoxCodeBase
    {
        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtPassport 类实例。
        /// </summary>
        public TxtPassport()
        {
            this.Rejected = "[^0-9a-zA-Z]";
        }

        #endregion
    }
}
