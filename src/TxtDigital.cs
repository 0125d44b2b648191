/*
 * Integer text box whose base Rejected pattern covers every character except the ASCII digits 0 to
 * 9.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 整数文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtDigital : TextBoxCodeBase
    {
        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtDigital 类实例。
        /// </summary>
        public TxtDigital()
        {
            this.Rejected = "[^0-9]";
        }

        #endregion
    }
}
