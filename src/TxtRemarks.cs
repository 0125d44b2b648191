/*
 * Remarks text box that is multi-line by default, with no word wrap and both scroll bars, so long
 * lines scroll sideways instead of wrapping.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 描述文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtRemarks : TextBoxRejected, IDKControl
    {
        #region 公共属性

        /// <summary>
        /// Each DefaultValue here matches what the constructor sets, so the designer serializes
        /// only values that were changed.
        /// </summary>
        [DefaultValue(true)]
        public override bool Multiline
        {
            get
            {
                return base.Multiline;
            }
            set
            {
                base.Multiline = value;
            }
        }

        [DefaultValue(false)]
        public bool WordWrap
        {
            get
            {
                return base.WordWrap;
            }
            set
            {
                base.WordWrap = value;
            }
        }

        [DefaultValue(ScrollBars.Both)]
        public ScrollBars ScrollBars
        {
            get
            {
                return base.ScrollBars;
            }
            set
            {
                base.ScrollBars = value;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// 初始化一个新的 TxtRemarks 类实例。
        /// </summary>
        public TxtRemarks()
        {
            // These assignments are the defaults that the DefaultValue attributes above declare,
            // so any change must be made in both places.
            this.Multiline = true;
            this.WordWrap = false;
            this.ScrollBars = ScrollBars.Both;
        }

        #endregion
    }
}
