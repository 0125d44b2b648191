using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 身份证号文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtIDCard : TextBoxCodeBase
    {
        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtIDCard 类实例。
        /// </summary>
        public TxtIDCard()
        {
            // Lowercase x is typeable but the pattern accepts only uppercase X in the last place.
            this.Rejected = "[^0-9xX]";
            // Matches the 18-character form, or the 15-character form with a two-digit year and
            // no check character.
            this.Regular = @"^([1-9]\d{5}[1-9]\d{3}((0\d)|(1[0-2]))(([0|1|2]\d)|3[0-1])\d{3}([0-9]|X)|[1-9]\d{7}((0\d)|(1[0-2]))(([0|1|2]\d)|3[0-1])\d{3})$";
            // Max and min lengths bracket the 15 and 18 character forms.
            this.MaxLength = 18;
            this.MinLength = 15;
        }

        /// <summary>
        /// 获取或设置文本框中的最大字符数。
        /// </summary>
        /// <returns>文本框中最多可输入的字符数。</returns>
        /// <version version="1.0.0">
        /// <para>1.0.0 修改为 Browsable(false)，EditorBrowsable(EditorBrowsableState.Never)。</para>
        /// </version>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            set
            {
                base.MaxLength = value;
            }
        }

        /// <summary>
        /// 获取或设置文本框中的最小字符数。
        /// </summary>
        /// <returns>文本框中最小可输入的字符数。</returns>
        /// <version version="1.0.0">
        /// <para>1.0.0 修改为 Browsable(false)，EditorBrowsable(EditorBrowsableState.Never)。</para>
        /// </version>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int MinLength
        {
            get
            {
                return base.MinLength;
            }
            set
            {
                base.MinLength = value;
            }
        }

        #endregion
    }
}
