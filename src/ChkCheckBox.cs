/*
 * Provides a check box that defaults to auto-size and a transparent background, and that can be
 * disabled during an asynchronous operation. BeginAsync saves the enabled state and whether the
 * box held requested focus, then disables it. EndAsync restores both.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    [ToolboxBitmap(typeof(CheckBox))]
    public class ChkCheckBox : CheckBox, IDKControl, IAsyncControl
    {
        private bool _asyncBeginStatus;
        private bool _asyncBeginFocused;

        public ChkCheckBox()
        {
            base.AutoSize = true;
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// DefaultValue matches the constructor, so the designer does not write the property out
        /// while it is unchanged.
        /// </summary>
        [DefaultValue(true)]
        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

        #region IAsyncControl 成员
        public virtual void BeginAsync(ref bool doFocus)
        {
            _asyncBeginFocused = false; // 重复触发异步的情况
            if (doFocus && this.Focused) // 设置了“doFocus = true”
            {
                _asyncBeginFocused = true;
                doFocus = false; // doFocus设置为False，避免进入时异步方法获取了焦点
            }
            // 保存异步时间按钮开始前是否可用状态，结束后设置为开始时的状态，并设置Enable为False
            _asyncBeginStatus = this.Enabled;
            this.Enabled = false;
        }

        public virtual void EndAsync()
        {
            this.Enabled = _asyncBeginStatus;
            if (_asyncBeginFocused)
                this.Focus();
        }
        #endregion
    }
}
