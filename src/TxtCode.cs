using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 编号文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtCode : TextBoxCodeBase
    {
        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtCode 类实例.
        /// </summary>
        public TxtCode()
        {
            // Rejected is a character class naming what may not be typed, so only ASCII letters
            // and digits get through.
            this.Rejected = "[^0-9a-zA-Z]";
        }

        #endregion
    }
}
