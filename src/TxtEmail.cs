using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 电子信箱（Email）文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtEmail : TextBoxCodeBase
    {
        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtEmail 类实例。
        /// </summary>
        public TxtEmail()
        {
            // Casing is left as typed so the address is not altered.
            this.CharacterCasing = CharacterCasing.Normal;
            // Only characters the pattern below can match are typeable.
            this.Rejected = @"[^0-9a-zA-Z_@.!#$%&'*+/=?^`{|}~""\[\]-]";
            // A quoted local part or a dotted name ending in a letter or digit, then either a
            // bracketed IPv4 literal or host labels ending in a 2 to 6 letter suffix.
            this.Regular = @"^(?("")("".+?""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$";
        }

        #endregion
    }
}
