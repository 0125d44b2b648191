/*
 * Provides a fixed-look button whose text colour always reads as white and whose background image
 * switches between disabled, hovered and normal resources. Two flags track its state: Entered is
 * set in OnEnter and cleared only when validation is not cancelled, and MouseOver is set on mouse
 * enter and cleared on leave. BackgroundImage reads MouseOver. BeginAsync and EndAsync bracket an
 * asynchronous operation: the button is disabled in between, and afterwards its earlier enabled
 * state and focus are restored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    [ToolboxBitmap(typeof(Button))]
    public class BtnButton : Button, IDKControl, IAsyncControl
    {
        private bool _entered;
        private bool _mouseOver;
        private bool _asyncBeginStatus;
        private bool _asyncBeginFocused;

        public BtnButton()
        {
            // The default size is 85 by 30 pixels.
            this.Size = new Size(85, 30);
        }

        /// <summary>
        /// 该属性用于控件间焦点的传递事件：Tab
        /// 获取布尔值，指示该控件自上次验证文本框控件后是否被访问过。
        /// </summary>
        [Browsable(false), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual bool Entered
        {
            get { return _entered; }
            protected set { _entered = value; }
        }

        /// <summary>
        /// 该属性用于控件间焦点的传递事件：Tab
        /// 获取一个值，指示鼠标的当前状态。
        /// </summary>
        [Browsable(false), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual bool MouseOver
        {
            get { return _mouseOver; }
            protected set { _mouseOver = value; }
        }

        [DefaultValue(typeof(Color), "White")]
        public override Color ForeColor
        {
            // Only the getter is overridden, so a value assigned through the inherited setter is
            // ignored when the property is read.
            get
            {
                return Color.White;
            }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get {
                // Disabled takes precedence over hover, so a disabled button shows the disabled
                // image even under the mouse.
                if (!this.Enabled)
                    return Properties.Resources.Button_Disable_00;
                if (_mouseOver)
                    return Properties.Resources.Button_Enter_00;
                return Properties.Resources.Button_Back_00;
            }
        }

        /// <summary>
        /// 获得输入焦点
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected override void OnEnter(EventArgs e)
        {
            Entered = true;

            base.OnEnter(e);
        }
        /// <summary>
        /// 获得焦点
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }
        /// <summary>
        /// 失去焦点
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        /// <summary>
        /// 失去输入焦点
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }
        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="e">包含事件数据的 CancelEventArgs</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // A cancelled validation keeps Entered true, so the control still counts as visited.
            if (!e.Cancel)
            {
                Entered = false;
            }
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Set before the base call so MouseEnter handlers already see MouseOver as true.
            MouseOver = true;
            base.OnMouseEnter(e);
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Cleared after the base call, so MouseLeave handlers still see MouseOver as true.
            base.OnMouseLeave(e);
            MouseOver = false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        #region IAsyncControl 成员
        public virtual void BeginAsync(ref bool doFocus)
        {
            _asyncBeginFocused = false; // 重复触发异步的情况
            // Focus is remembered only when the caller asked for it and this button actually holds
            // it.
            if (doFocus && this.Focused) // 设置了“doFocus = true”
            {
                _asyncBeginFocused = true;
                doFocus = false; // doFocus设置为False，避免进入时异步方法获取了焦点
            }
            // 保存异步时间按钮开始前是否可用状态，结束后设置为开始时的状态，并设置Enable为False
            _asyncBeginStatus = this.Enabled;
            // EndAsync must follow, because it is the only place that restores the saved state.
            this.Enabled = false;
        }

        public virtual void EndAsync()
        {
            this.Enabled = _asyncBeginStatus;
            // Refocuses only if this button held the requested focus when BeginAsync ran.
            if (_asyncBeginFocused)
                this.Focus();
        }
        #endregion
    }
}
