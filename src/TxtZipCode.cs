/*
 * Postal-code text box for six-digit codes. It accepts only digits, limits input to six characters
 * and gives a six-digit format pattern. The length properties are hidden from the designer, so
 * they stay as the constructor sets them.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 邮政编号（ZipCode）文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtZipCode : TextBoxCodeBase
    {
        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtZipCode 类实例。
        /// </summary>
        public TxtZipCode()
        {
            this.Rejected = @"[^0-9]";
            // Six digits with a non-zero first digit: "100000" matches, while "012345" and "12345"
            // don't.
            this.Regular = @"^[1-9]\d{5}$";
            this.MaxLength = 6;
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
            // Hidden and not serialized, so a form can't replace the constructor's 6 through the
            // designer.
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
            // MinLength is hidden in the same way; the constructor leaves it at the base value.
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
