/*
 * Money text box built on the numeric text box. It keeps the base thousands-separator and
 * decimal-place behaviour, but hides both settings from the property grid, code completion and
 * designer serialization, so forms neither show nor persist them. It adds GetAmoutInWords, which
 * converts the current DataValue to amount-in-words text.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 金额（货币）文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtMoney : TextBoxNumerical
    {
        #region 公共属性

        /// <summary>
        /// 获取或设置一个值，该值指示如何显示千位分隔符（逗号）。
        /// </summary>
        /// <value>默认为 Always。</value>
        /// <version version="1.0.0">
        /// <para>1.0.0 修改为 Browsable(false)，EditorBrowsable(EditorBrowsableState.Never)。</para>
        /// </version>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示如何显示千位分隔符（逗号）。")]
        [DefaultValue(typeof(ShowDigitalKind), "Always")]
        public override ShowDigitalKind ThousandsSeparator
        {
            // Pure pass-through; the override exists only to carry the hiding attributes above.
            get
            {
                return base.ThousandsSeparator;
            }
            set
            {
                base.ThousandsSeparator = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示如何显示小数位数。
        /// </summary>
        /// <value>默认为 Always。</value>
        /// <version version="1.0.0">
        /// <para>1.0.0 修改为 Browsable(false)，EditorBrowsable(EditorBrowsableState.Never)。</para>
        /// </version>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示如何显示小数位数。")]
        [DefaultValue(typeof(ShowDigitalKind), "Always")]
        public override ShowDigitalKind ShowDecimalPlaces
        {
            // Also a pass-through, hidden in the same way as the thousands separator.
            get
            {
                return base.ShowDecimalPlaces;
            }
            set
            {
                base.ShowDecimalPlaces = value;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtMoney 类实例。
        /// </summary>
        public TxtMoney()
        {
        }

        /// <summary>
        /// 获取此文本框内当前内容对应数字的大写金额文字。
        /// </summary>
        /// <returns>如果 DataValue 不为空，则转换它的大写金额文字；否则返回 null。</returns>
        public string GetAmoutInWords()
        {
            // An empty value has nothing to convert, so the method returns null rather than the
            // words for zero.
            if (DataValue.HasValue)
            {
                // The conversion itself is done by the shared utility, called with the non-null
                // value.
                return Brisalin.Utilities.ConvertUtility.GetAmoutInWords(DataValue.Value);
            }
            else
            {
                return null;
            }
        }

        #endregion
    }
}
