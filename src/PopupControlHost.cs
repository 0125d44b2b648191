/*
 * Shows a content control in a drop-down under an owner control, sized to the content and at least
 * as wide as the owner. Setting Content wraps the control in a host that is kept filling the
 * client area. Show places the drop-down and then lets IPopupControl content take focus, and
 * Return or Escape raises SelectedOK or SelectedCancel and then closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 弹出控件（下拉时显示的控件）
    /// </summary>
    public interface IPopupControl
    {
        /// <summary>
        /// 弹出显示后设置焦点
        /// </summary>
        void FocusOnShown();
    }

    /// <summary>
    /// 在所有者控件下方弹出显示 Content 的下拉框；Content 的 Enter 为确定，Esc 为取消，之后关闭。
    /// </summary>
    public class PopupControlHost : ToolStripDropDown
    {
        private readonly Control _owner;
        private ToolStripControlHost _host;

        public event EventHandler SelectedOK;
        public event EventHandler SelectedCancel;

        public PopupControlHost(Control owner)
        {
            _owner = owner;
            this.AutoSize = false;
            this.Padding = Padding.Empty;
        }

        /// <summary>
        /// 获取或设置弹出显示的控件。
        /// </summary>
        public Control Content
        {
            get { return _host == null ? null : _host.Control; }
            set
            {
                // The items are cleared and the host is dropped first, so setting null leaves an
                // empty drop-down.
                this.Items.Clear();
                _host = null;
                if (value != null)
                {
                    _host = new ToolStripControlHost(value) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
                    this.Items.Add(_host);
                    // The drop-down takes the content's size, then the host is fitted to the
                    // resulting client area.
                    this.Size = value.Size;
                    SetContentSize();
                }
            }
        }

        public bool IsOpen
        {
            get { return this.Visible; }
        }

        /// <summary>
        /// 在所有者控件下方显示。
        /// </summary>
        public new void Show()
        {
            // This only widens: a 150-pixel popup under a 200-pixel owner becomes 200, and a wider
            // one keeps its width.
            if (this.Width < _owner.Width)
                this.Width = _owner.Width;
            // The point is in owner coordinates, so the popup's top-left sits at the owner's
            // bottom-left corner.
            this.Show(_owner, new Point(0, _owner.Height));
            var popup = Content as IPopupControl;
            if (popup != null)
                popup.FocusOnShown();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetContentSize();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return || keyData == Keys.Escape)
            {
                EventHandler handler = keyData == Keys.Return ? SelectedOK : SelectedCancel;
                if (handler != null)
                    handler(this, EventArgs.Empty);
                // The event is raised before Close, so handlers run while the popup is still open;
                // returning true stops further handling of the key.
                this.Close(keyData == Keys.Return ? ToolStripDropDownCloseReason.ItemClicked : ToolStripDropDownCloseReason.Keyboard);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void SetContentSize()
        {
            if (_host != null)
                _host.Size = this.ClientSize;
        }
    }
}
