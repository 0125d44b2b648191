/*
 * Provides a transparent, auto-sizing label that marks a required field. Setting MustInput
 * repaints the label. While MustInput is set, the ForeColor getter returns the must-input colour
 * instead of the stored colour. ShowMustInputAlert is hidden from the designer and only stores its
 * flag.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    [ToolboxBitmap(typeof(Label))]
    public class LblLabel : Label, IDKControl, IMustInput
    {
        private bool _mustInput;
        private bool _showMustInputAlert = true;

        public LblLabel()
        {
            this.BackColor = Color.Transparent;
            this.AutoSize = true;
        }

        #region 公共属性

        /// <summary>
        /// 获取或设置控件是否是必须输入项目。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置控件是否是必须输入项目。")]
        [DefaultValue(false)]
        public bool MustInput
        {
            get { return _mustInput; }
            set
            {
                // Invalidates only on a real change; the repaint picks up the colour switch made
                // in ForeColor.
                if (_mustInput != value)
                {
                    _mustInput = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Only the getter is overridden, so a colour assigned while MustInput is true is kept and
        /// shows again once MustInput is cleared.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (_mustInput)
                    return Constant.LABEL_FORECOLOR_MUSTINPUT;
                else
                    return base.ForeColor;
            }
        }

        [DefaultValue(true)]
        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

        /// <summary>
        /// 获取或设置控件是否显示必须输入项目提示。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置控件是否显示必须输入项目提示。")]
        [DefaultValue(true)]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(false)]
        public bool ShowMustInputAlert
        {
            get { return _showMustInputAlert; }
            set
            {
                if (_showMustInputAlert != value)
                {
                    _showMustInputAlert = value;
                }
            }
        }

        #endregion

        #region virtual function

        /// <summary>
        /// 清空控件的值
        /// </summary>
        public virtual void ClearValue()
        {
            // Virtual so that derived labels can reset more than the text.
            this.Text = string.Empty;
        }

        #endregion
    }
}
