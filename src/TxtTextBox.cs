/*
 * General text box that exposes the base Rejected and Regular patterns as properties a form can
 * edit in the designer. This lets a form set its own character filter and input format without a
 * subclass.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 支持限制输入字符集合和输入格式的文本输入框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtTextBox : TextBoxRejected, IDKControl
    {
        #region 公共属性

        /// <summary>
        /// 获取或设置限制输入的字符。
        /// </summary>
        /// <version version="1.0.0">
        /// <para>1.0.0 修改为 virtual。</para>
        /// </version>
        [Category("CustomerEx")]
        [DefaultValue((String)null)]
        [Description("获取或设置限制输入的字符。")]
        public virtual string RejectedChars
        {
            // RejectedChars holds a pattern, not a list of characters: reads and writes go
            // straight to Rejected, for example "[^0-9]" as the integer box uses.
            get
            {
                return this.Rejected;
            }
            set
            {
                this.Rejected = value;
            }
        }

        /// <summary>
        /// 获取或设置输入内容应该符合的正则表达式。
        /// </summary>
        /// <version version="1.0.0">
        /// <para>1.0.0 修改为 virtual。</para>
        /// </version>
        [Category("CustomerEx")]
        [DefaultValue((String)null)]
        [Description("获取或设置输入内容应该符合的正则表达式。")]
        public virtual string RegularExpression
        {
            // The same pass-through for Regular, the format pattern, such as "^[1-9]\d{5}$" in the
            // zip-code box.
            get
            {
                return this.Regular;
            }
            set
            {
                this.Regular = value;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtTextBox 类实例。
        /// </summary>
        public TxtTextBox()
        {
        }

        #endregion
    }
}
