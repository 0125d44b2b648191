/*
 * Base class for combo boxes whose drop-down is an arbitrary control shown in a PopupControlHost.
 * A flag picks the mode. With the flag off, the native drop-down is shrunk to one pixel and left
 * clicks toggle the pop-up. With it on, the native list's saved size returns and clicks reach the
 * ComboBox as usual. DropDownWidth, DropDownHeight and IntegralHeight follow whichever mode is
 * active. Subclasses put their control in DropDownControl, handle the host's OK and Cancel through
 * PopupSelectedOK and PopupSelectedCancel, and show text through SetText, because assigning Text
 * has no effect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Security.Permissions;
using static Brisalin.Utilities.Win32WndMessage;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 弹出控件框类。
    /// </summary>
    public abstract class PopupComboBox : CmbComboBox
    {
        /// <summary>
        /// Created in the constructor and disposed together with the combo.
        /// </summary>
        private PopupControlHost _popupDropDown;
        /// <summary>
        /// Owned once assigned: Dispose also disposes it, together with this combo.
        /// </summary>
        private Control _dropDownControl;
        /// <summary>
        /// Starts false, so the constructor's SetShowComboBoxDropDown call shrinks the native list.
        /// </summary>
        private bool _showComboBoxDropDown;
        /// <summary>
        /// The native drop-down size and IntegralHeight, saved when pop-up mode starts and written
        /// back when native mode returns.
        /// </summary>
        private int _dropDownHeight;
        private int _dropDownWidth;
        private bool _integralHeight;

        /// <summary>
        /// 当 EditReadOnly 属性的值更改时发生。
        /// </summary>
        [Browsable(false)]
        [Category("CustomerEx")]
        [Description("当 EditReadOnly 属性的值更改时发生。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new event EventHandler EditReadOnlyChanged
        {
            // Handlers are attached to and removed from the base event; this declaration adds the
            // attributes that hide it from the designer and editor.
            add { base.EditReadOnlyChanged += value; }
            remove { base.EditReadOnlyChanged -= value; }
        }

        /// <summary>
        /// 初始化 PopupComboBox 类的新实例。
        /// </summary>
        public PopupComboBox()
        {
            this.FormattingEnabled = false;
            // Editing starts switched off.
            base.EditReadOnly = true;
            // The host receives this combo as an argument. Its OK and Cancel events are routed to
            // the virtual hooks below.
            _popupDropDown = new PopupControlHost(this);
            _popupDropDown.SelectedOK += new EventHandler(PopupDropDown_SelectedOK);
            _popupDropDown.SelectedCancel += new EventHandler(PopupDropDown_SelectedCancel);
            // Runs with the flag still false, so the native sizes are saved and the native list
            // shrinks.
            this.SetShowComboBoxDropDown();
        }

        #region 重写的公有属性
        /// <summary>
        /// 获取下拉控制对象。
        /// </summary>
        protected PopupControlHost PopupDropDown
        {
            get { return _popupDropDown; }
        }
        /// <summary>
        /// 获取或设置下拉控件对象。
        /// </summary>
        public Control DropDownControl
        {
            get { return _dropDownControl; }
            set
            {
                // Assigning the same control again does nothing. A different control replaces the
                // host's content, and the old one is not disposed here.
                if (_dropDownControl != value)
                {
                    _dropDownControl = value;
                    _popupDropDown.Content = _dropDownControl;
                }
            }
        }
        /// <summary>
        /// 获取或设置是否显示ComboBox的下拉控件。
        /// </summary>
        protected virtual bool ShowComboBoxDropDown
        {
            get { return _showComboBoxDropDown; }
            set
            {
                // Only a real change runs the size swap. Assigning false while already in pop-up
                // mode would otherwise overwrite the saved native size with the one-pixel values.
                if (_showComboBoxDropDown != value)
                {
                    _showComboBoxDropDown = value;
                    this.SetShowComboBoxDropDown();
                }
            }
        }
        /// <summary>
        /// 获取或设置与 System.Windows.Forms.ComboBox 相关联的文本。
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Assignments are ignored, including those from the designer or from binding. SetText
            // is the only path shown here that changes the displayed text.
            set
            {
            }
        }
        /// <summary>
        /// 获取或设置是否为只读显示。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool EditReadOnly
        {
            get { return base.EditReadOnly; }
            set
            {
                base.EditReadOnly = value;
            }
        }
        /// <summary>
        /// 获取或设置下拉菜单的宽度（以像素为单位）。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new virtual int DropDownWidth
        {
            get
            {
                // In native mode this reads the native value; otherwise it reads the pop-up host's
                // width.
                if (_showComboBoxDropDown) return base.DropDownWidth;
                return _popupDropDown.Width;
            }
            set
            {
                // Zero or negative widths are ignored in both modes.
                if (value > 0)
                {
                    if (_showComboBoxDropDown)
                    {
                        base.DropDownWidth = value;
                    }
                    else
                    {
                        _popupDropDown.Width = value;
                    }
                }
            }
        }
        /// <summary>
        /// 获取或设置下拉菜单的高度（以像素为单位）。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new virtual int DropDownHeight
        {
            get
            {
                if (_showComboBoxDropDown) return base.DropDownHeight;
                return _popupDropDown.Height;
            }
            set
            {
                // Zero or negative heights are ignored in both modes.
                if (value > 0)
                {
                    if (_showComboBoxDropDown)
                    {
                        base.DropDownHeight = value;
                    }
                    else
                    {
                        _popupDropDown.Height = value;
                    }
                }
            }
        }
        /// <summary>
        /// 获取或设置指示下拉菜单高度是否设置为项的高度的倍数。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new virtual bool IntegralHeight
        {
            get { return base.IntegralHeight; }
            set
            {
                // Ignored in pop-up mode. There the getter returns the false set by
                // SetShowComboBoxDropDown.
                if (_showComboBoxDropDown)
                {
                    base.IntegralHeight = value;
                }
            }
        }
        /// <summary>
        /// 获取一个值，该值指示当前控件容器或其中一个子控件是否具有输入焦点。
        /// </summary>
        public override bool Focused
        {
            get
            {
                // Also counts as focused while focus is in the pop-up host or in the hosted
                // control.
                if (base.Focused) return true;
                return _popupDropDown.Focused || (_dropDownControl != null && _dropDownControl.Focused);
            }
        }
        /// <summary>
        /// 获取或设置列表搜索文本框时，文本框的自动完成源。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get { return base.AutoCompleteCustomSource; }
            set { base.AutoCompleteCustomSource = value; }
        }
        /// <summary>
        /// 获取或设置列表搜索文本框时，文本框的自动完成模式。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteMode AutoCompleteMode
        {
            get { return base.AutoCompleteMode; }
            set { base.AutoCompleteMode = value; }
        }
        /// <summary>
        /// 获取或设置列表搜索文本框时，文本框使用的自动完成源。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteSource AutoCompleteSource
        {
            get { return base.AutoCompleteSource; }
            set { base.AutoCompleteSource = value; }
        }
        /// <summary>
        /// 当控件的字体更改时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnFontChanged(EventArgs e)
        {
            // Passes the combo's font on to the hosted control, so the pop-up content matches the
            // combo.
            base.OnFontChanged(e);
            // The hosted control may not be assigned yet.
            if (_dropDownControl != null) _dropDownControl.Font = this.Font;
        }
        /// <summary>
        /// 当 BackColor 的值发生更改时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // The same null guard applies, since the back color can change before a control is
            // hosted.
            if (_dropDownControl != null) _dropDownControl.BackColor = this.BackColor;
        }
        /// <summary>
        /// 显示下拉列表部分时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
        }
        /// <summary>
        /// 当关闭 System.Windows.Forms.ComboBox 的下拉列表部分时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
        }
        /// <summary>
        /// 释放占用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源和非托管资源，为 true；如果仅应释放非托管资源，则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed disposal also disposes the pop-up host and the hosted control before the
            // base combo.
            if (disposing)
            {
                if (_popupDropDown != null)
                {
                    _popupDropDown.Dispose();
                }
                if (_dropDownControl != null)
                {
                    _dropDownControl.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 处理在当前控件中等待的 Windows 消息。
        /// </summary>
        /// <param name="m"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // In pop-up mode, a left click or double-click toggles the pop-up and returns without
            // calling base, so the native list never gets the click. Read-only combos and native
            // mode pass every message on to base.
            if (!this.ReadOnly)
            {
                switch (m.Msg)
                {
                    case WM_LBUTTONDBLCLK:
                    case WM_LBUTTONDOWN:
                        if (!this._showComboBoxDropDown)
                        {
                            if (_popupDropDown.IsOpen)
                            {
                                this.CloseDropDown();
                            }
                            else
                            {
                                this.ShowDropDown();
                            }
                            return;
                        }
                        break;
                }
            }
            base.WndProc(ref m);
        }
        #endregion
        #region 自定义事件
        /// <summary>
        /// Forwards the host's OK to the overridable hook, so subclasses never subscribe to the
        /// host directly.
        /// </summary>
        private void PopupDropDown_SelectedOK(object sender, EventArgs e)
        {
            this.PopupSelectedOK();
        }
        private void PopupDropDown_SelectedCancel(object sender, EventArgs e)
        {
            this.PopupSelectedCancel();
        }
        #endregion
        #region 公有方法
        /// <summary>
        /// 弹出显示下拉控件。
        /// </summary>
        public virtual void ShowDropDown()
        {
            // Does nothing when read-only or already open. The combo takes focus before the host
            // is shown.
            if (this.ReadOnly) return;
            if (_popupDropDown != null && !_popupDropDown.IsOpen)
            {
                this.Focus();
                _popupDropDown.Show();
            }
        }
        /// <summary>
        /// 关闭下拉控件。
        /// </summary>
        public virtual void CloseDropDown()
        {
            // Skipped unless the pop-up is open, so extra calls do nothing.
            if (_popupDropDown != null && _popupDropDown.IsOpen)
            {
                _popupDropDown.Close();
            }
        }
        /// <summary>
        /// 下拉控件的OK事件处理函数。
        /// </summary>
        protected virtual void PopupSelectedOK()
        {
        }
        /// <summary>
        /// 下拉控件的Cancel事件处理函数。
        /// </summary>
        protected virtual void PopupSelectedCancel()
        {
        }
        /// <summary>
        /// 设置显示的文本。
        /// </summary>
        /// <param name="text">显示的文本。</param>
        protected virtual void SetText(string text)
        {
            // Writes straight to the base, past the Text override that ignores assignments.
            base.Text = text;
        }
        #endregion
        #region 辅助方法
        /// <summary>
        /// Example: a native height of 200 and a width of 150 are saved and replaced with 1 and 1
        /// when pop-up mode starts; switching back writes 200 and 150 again. Because the flag
        /// starts false, the constructor always fills the saved fields before native mode can
        /// restore them.
        /// </summary>
        private void SetShowComboBoxDropDown()
        {
            if (_showComboBoxDropDown)
            {
                //ShowDropDown -> ComboBox下赖控件显示。
                base.DropDownHeight = _dropDownHeight;
                base.DropDownWidth = _dropDownWidth;
                base.IntegralHeight = _integralHeight;
            }
            else
            {
                //ShowDropDown -> _popupDropDown弹窗控件显示。
                _dropDownHeight = base.DropDownHeight;
                _dropDownWidth = base.DropDownWidth;
                _integralHeight = base.IntegralHeight;
                base.DropDownHeight = 1;
                base.DropDownWidth = 1;
                base.IntegralHeight = false;
            }
        }
        #endregion
    }
}
