/*
 * Adds a nullable value, verification state and a colored border to the WinForms DateTimePicker.
 * Emptiness is held in _nullValue while the native control still keeps a date underneath. The
 * blank state swaps the native format for a single-space pattern, and SetDateValueNotNull restores
 * the stored _format and _customFormat. Assignments through Value reach the native control via
 * SetBaseValue, whose _isSetValue flag lets OnValueChanged raise ValueChanged and run ValidateData
 * even while blank. Validation results feed HasError, ErrorCode and ErrorMessage. Changes to
 * those, or to focus and hover state, recompute the border color, which WndProc paints over the
 * default painting.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 日期类型控件，实现基本功能
    /// </summary>
    public abstract class DateTimePickerBase : DateTimePicker, IDataVerifiable, IMustInput, IDKControl, IAsyncControl, IChildNativeWindow
    {
        /// <summary>
        /// 日期时间的格式
        /// </summary>
        const string DATETIME_FORMAT_S = "[^yMdHhmsfFt]";

        /// <summary>
        /// 显示上下箭头的控件
        /// </summary>
        private ChildNativeWindow _updown;
        /// <summary>
        /// 控件是否处于选中状态
        /// </summary>
        private bool _entered = false;
        /// <summary>
        /// 鼠标是否在上方
        /// </summary>
        private bool _mouseOver = false;
        /// <summary>
        /// 控件值是否为null
        /// </summary>
        private bool _nullValue = false;
        /// <summary>
        /// 是否是直接设置值
        /// </summary>
        private bool _isSetValue = false;
        /// <summary>
        /// 文本的日期格式
        /// </summary>
        private string _dateTextFormat;
        /// <summary>
        /// 下拉日期控件是否打开
        /// </summary>
        private bool _isDropDown = false;
        /// <summary>
        /// 控件边框的颜色
        /// </summary>
        private Color? _borderColor = null;
        /// <summary>
        /// 客户自定义的格式
        /// </summary>
        private string _customFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// 文本框输入的日期格式
        /// </summary>
        private DateTimePickerFormat _format = DateTimePickerFormat.Custom;
        /// <summary>
        /// 是否显示边框颜色
        /// </summary>
        private bool _showBorderColor = true;
        /// <summary>
        /// 控件名称
        /// </summary>
        private string _itemName;
        /// <summary>
        /// 是否允许控件为空值
        /// </summary>
        private bool _allowNull = true;
        /// <summary>
        /// 控件的值是否不允许或必须输入
        /// </summary>
        private bool _mustInput = false;
        /// <summary>
        /// 控件输入校验提示
        /// </summary>
        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
        /// <summary>
        /// 是否显示必须输入项目提示
        /// </summary>
        private bool _showMustInputAlert = true;
        /// <summary>
        /// 控件校验时是否有错误
        /// </summary>
        private bool _hasError = false;
        /// <summary>
        /// 是否有自定义校验错误
        /// </summary>
        private bool _hasCustomerError;
        /// <summary>
        /// 控件是否可以失去焦点
        /// </summary>
        private bool _canLostFocusOnError = true;
        /// <summary>
        /// 控件校验错误编码
        /// </summary>
        private ControlErrorCode _errorCode = ControlErrorCode.DKC_0000;
        /// <summary>
        /// 控件校验错误描述
        /// </summary>
        private string _errorMessage;
        /// <summary>
        /// 自定义校验错误描述
        /// </summary>
        private string _customerErrorMessage;

        /// <summary>
        /// 异步开始前，控件状态
        /// </summary>
        private bool _asyncBeginStatus;
        /// <summary>
        /// 异步开始前，控件是否获得焦点
        /// </summary>
        private bool _asyncBeginFocused;

        #region 构造函数

        /// <summary>
        /// Assigning null here runs the virtual Value setter, including any subclass override,
        /// before the subclass constructor body. Since _nullValue starts false, this switches the
        /// native control to the blank pattern and validates once.
        /// </summary>
        public DateTimePickerBase()
        {
            base.ImeMode = ImeMode.Off;
            this.Value = null;
            // Strips every character that is not a date or time specifier, so the default
            // "yyyy-MM-dd HH:mm:ss" yields "yyyyMMddHHmmss", the pattern DateText reads and
            // writes.
            this._dateTextFormat = Regex.Replace(this._customFormat, DATETIME_FORMAT_S, string.Empty);
            CommonSetting.InitControls(this);
        }

        #endregion

        #region 访问控件属性

        /// <summary>
        /// 控件是否处于选中状态(该属性为子类访问父类访问的控件本身存在的属性进行特殊处理)
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool Entered
        {
            get { return this._entered; }
            protected set
            {
                // Repaints only on a real change. InvalidateBorder then compares the new border
                // color with the cached one before invalidating anything.
                if (this._entered != value)
                {
                    this._entered = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 鼠标是否在上方(该属性为子类访问父类访问的控件本身存在的属性进行特殊处理)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual bool MouseOver
        {
            get { return this._mouseOver; }
            protected set
            {
                // Same change-only repaint as Entered.
                if (this._mouseOver != value)
                {
                    this._mouseOver = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        [Browsable(true)]
        [Category("CustomerEx")]
        [Description("获取日期的开始时间(该日期的00:00:00)")]
        public virtual DateTime? BeginTime
        {
            get
            {
                // Tests _nullValue directly, so a blank control gives null here. Otherwise it
                // reads through the virtual Value, so a subclass's truncation applies before the
                // date part is taken.
                if (this._nullValue)
                {
                    return null;
                }
                else
                {
                    return this.Value.Value.Date;
                }
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        [Browsable(true)]
        [Category("CustomerEx")]
        [Description("获取日期的结束时间(该日期的23:59:59)")]
        public virtual DateTime? EndTime
        {
            get
            {
                if (this._nullValue)
                {
                    return null;
                }
                else
                {
                    DateTime dateTime = this.Value.Value;
                    // Keeps the day and builds 23:59:59 with zero milliseconds; fractions of the
                    // last second fall after this bound.
                    return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59);
                }
            }
        }

        /// <summary>
        /// 日期文本，程序中应该用该属性访问，以适用不同格式的处理。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual string DateText
        {
            get
            {
                if (this._nullValue) return string.Empty;
                if (this.Focused && !this._isDropDown)
                {
                    // Moving the caret right then left makes the native control commit a
                    // half-typed field, so base.Value reflects what the user has keyed in so far.
                    // It is skipped while the calendar is open, as in Text.
                    SendKeys.SendWait("{RIGHT}");
                    SendKeys.SendWait("{LEFT}");
                }
                // Uses the separator-free pattern and reads through the virtual Value. For the
                // default format, a shown value becomes fourteen digits: year, month, day, hour,
                // minute and second run together.
                return this.Value.Value.ToString(this._dateTextFormat);
            }
            set
            {
                // Empty text blanks the control, which the Value setter ignores when AllowNull is
                // false.
                if (value == null || value.Length == 0)
                {
                    this.Value = null;
                    return;
                }
                // Parses with the same separator-free pattern and the current culture (null
                // provider). Text that does not match is dropped silently and the value stays as
                // it was.
                if (DateTime.TryParseExact(value, this._dateTextFormat, null, System.Globalization.DateTimeStyles.None, out DateTime dt))
                {
                    this.Value = dt;
                }
            }
        }

        /// <summary>
        /// 日期格式(该属性为子类访问父类访问的控件本身存在的属性进行特殊处理)
        /// </summary>
        [DefaultValue("yyyy-MM-dd HH:mm:ss")]
        public virtual new string CustomFormat
        {
            get { return this._customFormat; }
            set
            {
                 // Stored even while blank so it survives the blank state, and DateText's pattern
                 // is rebuilt at once. The native control gets the pattern now only when a date is
                 // shown; otherwise SetDateValueNotNull applies it later.
                 this._customFormat = value;
                this._dateTextFormat = Regex.Replace(this._customFormat, DATETIME_FORMAT_S, string.Empty);
                if (!this._nullValue) base.CustomFormat = value;
            }
        }

        /// <summary>
        /// 文本框中的日期格式（该属性为子类访问父类访问的控件本身存在的属性进行特殊处理）
        /// </summary>
        [DefaultValue(typeof(DateTimePickerFormat), "Custom")]
        public virtual new DateTimePickerFormat Format
        {
            get { return this._format; }
            set
            {
                 // Same deferral as CustomFormat: while blank, the native control must keep Custom
                 // with the single-space pattern.
                 this._format = value;
                if (!this._nullValue) base.Format = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // Returns empty instead of the native text while blank. Otherwise it does the same
                // caret nudge as DateText to commit a partly typed field.
                if (this._nullValue) return string.Empty;
                if (this.Focused && !this._isDropDown)
                {
                    SendKeys.SendWait("{RIGHT}");
                    SendKeys.SendWait("{LEFT}");
                }
                return base.Text;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    this.Value = null;
                    return;
                }
                // Restores the real format with the current time before base.Text parses the
                // string. If base.Text rejects the string, the control has already left the blank
                // state.
                if (this._nullValue) this.SetDateValueNotNull();
                base.Text = value;
            }
        }

        /// <summary>
        /// 获取或设置分配给控件的日期/时间值。
        /// </summary>
        [DefaultValue(typeof(DateTime?), "")]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        [Category("CustomerEx")]
        [Description("获取或设置分配给控件的日期/时间值。")]
        public virtual new DateTime? Value
        {
            get
            {
                // Null only when nulls are allowed; with AllowNull false, a blank flag still
                // yields the native date.
                if (this._allowNull && this._nullValue) return null;
                if (this.Focused && !this._isDropDown)
                {
                    SendKeys.SendWait("{RIGHT}");
                    SendKeys.SendWait("{LEFT}");
                }
                return base.Value;
            }
            set
            {
                if (value == null)
                {
                    // Null is ignored when AllowNull is false. It is also skipped when already
                    // blank, so the native value is not reset to the current time again with fresh
                    // events.
                    if (!this._allowNull) return;
                    if (!this._nullValue) this.SetDateValueNull();
                }
                else
                {
                    // Covers both leaving the blank state and changing an existing date; see
                    // SetDateValueNotNull.
                    this.SetDateValueNotNull(value.Value);
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示控件是否允许输入null值。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示控件是否允许输入null值。")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(true)]
        public virtual bool AllowNull
        {
            get { return this._allowNull; }
            set
            {
                this._allowNull = value;
                // Turning nulls off while blank fills in the current time, so Value has a date to
                // report afterwards.
                if (!this._allowNull && this._nullValue) this.SetDateValueNotNull();
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        protected override bool CanEnableIme
        {
            // Together with ImeMode.Off set in the constructor, this keeps input method editors
            // disabled for the control.
            get { return false; }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 当 HasError 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当 HasError 属性的值更改时发生。")]
        public event EventHandler HasErrorChanged
        {
            // Handlers are kept in the inherited Events list under the static EventHasErrorChanged
            // key. OnHasErrorChanged looks up the combined delegate with that same key.
            add { this.Events.AddHandler(EventHasErrorChanged, value); }
            remove { this.Events.RemoveHandler(EventHasErrorChanged, value); }
        }
        static readonly object EventHasErrorChanged = new object();

        #endregion

        #region 控件的事件

        /// <summary>
        /// 当 HasError 属性的值更改时引发。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnHasErrorChanged(EventArgs e)
        {
            ((EventHandler)(this.Events[EventHasErrorChanged]))?.Invoke(this, e);
        }

        #endregion

        #region 手动实现事件

        protected override void OnTextChanged(EventArgs e)
        {
            // Forwards EventArgs.Empty whatever argument was received.
            base.OnTextChanged(EventArgs.Empty);
        }

        protected override void OnValueChanged(EventArgs e)
        {
            // While blank, changes coming from the native control are swallowed. Only assignments
            // made inside SetBaseValue, which sets _isSetValue, get through, so switching to or
            // from blank still raises ValueChanged and validation.
            if (this._nullValue && !this._isSetValue) return;
            // For a Custom pattern without a day field, such as "yyyy-MM", a day of 29 to 31 moves
            // back to day 1 of the same month. For day 31, AddDays(1 - 31) subtracts 30 days. The
            // reassignment re-enters this method with day 1, which ends the recursion. Format,
            // CustomFormat and Value are virtual here, so the stored pattern is checked, not the
            // blank one. The day checked is the one any subclass override reports.
            if (!this._nullValue && this.Format == DateTimePickerFormat.Custom && this.CustomFormat != null && !this.CustomFormat.Contains("d"))
            {
                if (this.Value.Value.Day > 28)
                    this.Value = this.Value.Value.AddDays(1 - this.Value.Value.Day);
            }
            // ValueChanged fires before ValidateData, so its handlers still see the previous
            // HasError.
            base.OnValueChanged(e);
            this.ValidateData();
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            // Set after base.OnDropDown, so DropDown handlers still see it false. While it is
            // true, Value, Text and DateText skip the caret nudge.
            this._isDropDown = true;
        }

        protected override void OnCloseUp(EventArgs e)
        {
            // Without nulls, or with an unchecked checkbox, closing needs no blank handling.
            if (!this._allowNull)
            {
                base.OnCloseUp(e);
                this._isDropDown = false;
                return;
            }
            if (this.ShowCheckBox && !this.Checked)
            {
                base.OnCloseUp(e);
                this._isDropDown = false;
                return;
            }
            // A blank control takes the calendar's date only when no mouse button is held at close
            // time. base.Value holds the date the calendar last set, since native changes while
            // blank only had their events suppressed.
            if (Control.MouseButtons == MouseButtons.None && this._nullValue) this.SetDateValueNotNull(base.Value);
            base.OnCloseUp(e);
            // Cleared only after base.OnCloseUp, so CloseUp handlers reading Value or Text still
            // skip the caret nudge.
            this._isDropDown = false;
        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            // Same two early exits as OnCloseUp: no null handling without AllowNull or with an
            // unchecked checkbox.
            if (!this._allowNull)
            {
                base.OnPreviewKeyDown(e);
                return;
            }
            if (this.ShowCheckBox && !this.Checked)
            {
                base.OnPreviewKeyDown(e);
                return;
            }
            // Backspace or Delete blanks the control before the native control sees the key.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                this.Value = null;
                base.OnPreviewKeyDown(e);
                return;
            }
            // Digits on either keypad, and Keys.PageUp through Keys.Down. That span covers PageUp,
            // PageDown, End, Home and the four arrows.
            if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) ||
              (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.PageUp && e.KeyCode <= Keys.Down))
            {
                // A blank control is first filled with the current time. For any of these keys
                // except Right, a Right keystroke is also sent.
                if (this._nullValue)
                {
                    this.SetDateValueNotNull();
                    if (e.KeyCode != Keys.Right)
                    {
                        SendKeys.SendWait("{RIGHT}");
                    }
                }
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            // Entered turns on here but turns off only in OnValidated. The highlighted border
            // therefore lasts until validation completes, not merely until focus leaves.
            this.Entered = true;
            base.OnEnter(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // base.OnValidating runs first, so Validating handlers can still set a custom error.
            // Cancelling keeps focus here while HasError is set and CanLostFocusOnError is false.
            if (this.HasError && !this._canLostFocusOnError) e.Cancel = true;
        }

        protected override void OnValidated(EventArgs e)
        {
            // Also reached from SetBaseValue and SetDateValueNotNull, which call OnValidated
            // directly. Those calls raise Validated and clear Entered too.
            this.Entered = false;
            base.OnValidated(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.MouseOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Cleared after base.OnMouseLeave, so MouseLeave handlers still see MouseOver set.
            this.MouseOver = false;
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

        #endregion

        public override string ToString()
        {
            // Returns an empty string while blank instead of the native description of the
            // placeholder date.
            if (this._nullValue) return string.Empty;
            return base.ToString();
        }

        #region 重载处理系统消息

        /// <summary>
        /// EnumChildWindows	callback
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true)]
        private static extern bool EnumChildWindows(HandleRef hwndParent, EnumChildrenCallback lpEnumFunc, HandleRef lParam);
        /// <summary>
        /// Callback shape for EnumChildWindows; returning true continues the enumeration.
        /// </summary>
        private delegate bool EnumChildrenCallback(IntPtr hwnd, IntPtr lParam);

        /// <summary>
        /// EnumChildWindows获取控件的子控件
        /// </summary>
        private sealed class EnumChildren
        {
            public bool enumChildren(IntPtr hwnd, IntPtr lparam)
            {
                // Keeps overwriting, so afterwards hwndFound holds the last child window reported,
                // or IntPtr.Zero if there was none.
                this.hwndFound = hwnd;
                return true;
            }
            public IntPtr hwndFound = IntPtr.Zero;
        }

        /// <summary>
        /// 系统消息处理：完成父类的系统消息事件处理, 并绘制边框颜色
        /// </summary>
        /// <param name="m">系统消息</param>
        protected override void WndProc(ref Message m)
        {
            // Runs on every message. It attaches to the up-down child the first time one is found
            // while ShowUpDown is on, and detaches once ShowUpDown is off.
            if (this.ShowUpDown)
            {
                if (this._updown == null)
                {
                    // 获取上下箭头控件
                    EnumChildren ec = new EnumChildren();
                    // EnumChildWindows returns only after calling back for every child, so
                    // ec.hwndFound is final when checked below.
                    EnumChildrenCallback childProc = new EnumChildrenCallback(ec.enumChildren);
                    EnumChildWindows(new HandleRef(this, this.Handle), childProc, Brisalin.Utilities.WindowsAPI.NullHandleRef);
                    if (ec.hwndFound != IntPtr.Zero)
                    {
                        var childWnd = new ChildNativeWindow(this, "UpDown");
                        // AssignHandle subclasses the found window, so its messages pass through
                        // childWnd before the native up-down handles them.
                        childWnd.AssignHandle(ec.hwndFound);
                        this._updown = childWnd;
                    }
                }
            }
            else if (_updown != null) // 释放控件
            {
                this._updown.ReleaseHandle();
                this._updown = null;
            }

            // --- 完成父类的系统消息事件处理 ---
            base.WndProc(ref m);

            // --- 释放资源 ---
            if (m.Msg == 0x82) // WM_NCDESTROY
            {
                // The window is being destroyed, so the subclassed child is released and dropped.
                // The return also skips border painting. If ShowUpDown is still on, a recreated
                // handle enumerates afresh on its next message.
                if (this._updown != null)
                {
                    this._updown.ReleaseHandle();
                    this._updown = null;
                }
                return;
            }
            // 绘制系统消息事件
            if (m.Msg == Win32WndMessage.WM_PAINT ||
                m.Msg == Win32WndMessage.WM_NCPAINT ||
                m.Msg == Win32WndMessage.WM_CTLCOLOREDIT
                )
            {
                // Painting messages are first handled by base.WndProc. The border is then drawn on
                // top from the cached _borderColor and the current size.
                BorderColorPaint.WmBorderPaint(this._borderColor, this.Width, this.Height, ref m);
                return;
            }
            return;
        }

        /// <summary>
        /// 子控件消息重写
        /// </summary>
        /// <param name="child">拥有此属性的子窗口的引用 </param>
        /// <param name="m">子窗口消息</param>
        public virtual bool ChildWndProc(ChildNativeWindow child, ref Message m)
        {
            switch (m.Msg)
            {
                case Win32WndMessage.WM_LBUTTONDOWN:
                    // A left click on the arrows of a blank control fills in the current time,
                    // takes focus and moves the caret right. It returns true to report the click
                    // as handled; every other case returns false.
                    if (this._nullValue)
                    {
                        this.SetDateValueNotNull();
                        if (!this.Focused) this.Focus();
                        SendKeys.SendWait("{RIGHT}");
                        return true; // 已处理系统消息
                    }
                    break;
            }
            return false; // 未处理系统消息
        }

        #endregion

        #region 编辑器方法

        /// <summary>
        /// 根据条件判断是否刷新边框
        /// </summary>
        private void InvalidateBorder()
        {
            // Asks BorderColorPaint for the color matching this control and the focus and hover
            // flags. The result may be null.
            Color? borderColor = BorderColorPaint.GetBorderColor(this, this._entered, this._mouseOver);
            // 刷新边框，只有边框改变时才刷新
            if (borderColor != this._borderColor)
            {
                this._borderColor = borderColor;
                // Invalidating the parent over Bounds, children included, repaints the control
                // together with its border. A control without a parent invalidates itself.
                if (this.Parent != null) this.Parent.Invalidate(this.Bounds, true);
                else this.Invalidate();
            }
        }

        /// <summary>
        /// 由值为null,转换为非null值
        /// </summary>
        /// <param name="value">值</param>
        private void SetDateValueNotNull(DateTime value)
        {
            // Leaving the blank state: the saved format is restored and the flag cleared before
            // the value moves, so the date appears in its real format.
            if (this._nullValue) // null转换为非null的值
            {
                base.Format = this._format;
                base.CustomFormat = this._customFormat;
                this._nullValue = false;
                // If the native date already equals the target, assigning it would raise no
                // change. ValueChanged and validation are then run by hand to announce leaving the
                // blank state.
                if (base.Value != value)
                {
                    // base.Value = value; 控件可能会有触发3次Value值改变事件
                    SetBaseValue(value);
                }
                else
                {
                    OnValueChanged(EventArgs.Empty);
                    OnValidated(EventArgs.Empty); // 手动检验
                }
            }
            else
            {
                // Already showing a date: an equal value is skipped, so no events fire.
                if (base.Value != value)
                {
                    //设置控件的值，可能会有触发3次Value值改变事件
                    SetBaseValue(value);
                }
            }
        }

        /// <summary>
        /// 赋值一个Null的空日期
        /// </summary>
        private void SetDateValueNull()
        {
            // The one-space custom pattern makes the native control show nothing. _nullValue is
            // set before SetBaseValue, so OnValueChanged and ValidateData see the blank state and
            // MustInput can flag it.
            base.Format = DateTimePickerFormat.Custom;
            base.CustomFormat = " ";
            this._nullValue = true;
            // The native control still needs a date, so the current time is stored under the blank
            // display.
            this.SetBaseValue(DateTime.Now);
        }

        /// <summary>
        /// 由值为null,转换为当前时间
        /// </summary>
        private void SetDateValueNotNull()
        {
            // Unlike the overload with a value, this always replaces the date with the current
            // time; callers here invoke it only while blank.
            base.Format = this._format;
            base.CustomFormat = this._customFormat;
            this._nullValue = false;
            this.SetBaseValue(DateTime.Now);
        }

        /// <summary>
        /// 设置控件的值
        /// </summary>
        /// <param name="vaue">控件值</param>
        private void SetBaseValue(DateTime vaue)
        {
            this._isSetValue = true;//设置值的同时，导致会触发3次ValueChange事件，而这3次事件数据内容不变
            // The flag opens OnValueChanged's blank-state guard only for this assignment.
            // base.Value throws ArgumentOutOfRangeException for a date outside MinDate to MaxDate.
            base.Value = vaue;
            this._isSetValue = false;
            //如果控件没有焦点的话，需要手动触发验证事件，有焦点时会自动触发验证事件
            if (!this.Focused) this.OnValidated(EventArgs.Empty);
        }
        #endregion

        #region 接口IData成员

        /// <summary>
        /// 控件是否显示边框颜色(不需要边框时可以设置为false)，该属性需扩展使用。
        /// </summary>
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示边框颜色。")]
        public bool ShowBorderColor
        {
            get { return this._showBorderColor; }
            set
            {
                // Repaints only on a change.
                if (this._showBorderColor != value)
                {
                    this._showBorderColor = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 控件名称
        /// </summary>
        [DefaultValue((string)null)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件的项目名。")]
        public string CDItemName
        {
            get { return this._itemName; }
            set { this._itemName = value; }
        }

        /// <summary>
        /// 控件的值是否不允许或必须输入
        /// </summary>
        [DefaultValue(false)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否必须选中项目。")]
        public bool MustInput
        {
            get { return this._mustInput; }
            set
            {
                if (this._mustInput != value)
                {
                    this._mustInput = value;
                    // Revalidates at once, so turning MustInput on while blank sets DKC_0001 and
                    // raises HasErrorChanged.
                    this.ValidateData();
                    if (this._mustInput && this._showMustInputAlert) this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 控件输入校验提示，默认时间控件根据系统核实的值进行校验。
        /// </summary>
        /// <remarks>时间控件一直都是合法值，只是存在空值和非空值情况，但时间控件可以使用系统触发的事件进行时间校验。</remarks>
        [DefaultValue(InputErrorAlert.Validated)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件在验证输入错误时，如何提示。")]
        public InputErrorAlert InputErrorAlert
        {
            get { return this._errorAlert; }
            set
            {
                if (this._errorAlert != value)
                {
                    this._errorAlert = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 是否显示必须输入项目提示，该属性需扩展使用，该属性使控件为空时，显示红色边框。
        /// </summary>
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示必须输入项目提示。")]
        public bool ShowMustInputAlert
        {
            get { return this._showMustInputAlert; }
            set
            {
                if (this._showMustInputAlert != value)
                {
                    this._showMustInputAlert = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 当验证不通过时，控件是否可以失去焦点
        /// </summary>
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
        public bool CanLostFocusOnError
        {
            get { return this._canLostFocusOnError; }
            set { this._canLostFocusOnError = value; }
        }

        /// <summary>
        /// 获取控件的校验结果
        /// </summary>
        [DefaultValue(false)]
        [Category("IDataVerifiable")]
        [Description("获取控件校验时是否有错误。")]
        public bool HasError
        {
            // Either a custom error or the built-in MustInput error counts.
            get { return this._hasCustomerError || this._hasError; }
        }

        /// <summary>
        /// 获取控件的校验结果
        /// </summary>
        [DefaultValue(ControlErrorCode.DKC_0000)]
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        public ControlErrorCode ErrorCode
        {
            // A custom error takes priority, reporting DKC_C001 and its own message. The built-in
            // code and message show again once it is cleared.
            get { return this._hasCustomerError ? ControlErrorCode.DKC_C001 : this._errorCode; }
        }

        /// <summary>
        /// 校验控件返回的错误信息
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        [DefaultValue((string)null)]
        public string ErrorMessage
        {
            get { return this._hasCustomerError ? this._customerErrorMessage : this._errorMessage; }
        }

        /// <summary>
        /// 设置自定义的错误
        /// </summary>
        /// <param name="hasError"></param>
        /// <param name="errorMessage"></param>
        public virtual void SetCustomerError(bool hasError, string errorMessage)
        {
            // Only a change in flag or message raises HasErrorChanged and repaints. The built-in
            // error is left alone.
            if (this._hasCustomerError != hasError || this._customerErrorMessage != errorMessage)
            {
                this._hasCustomerError = hasError;
                this._customerErrorMessage = errorMessage;
                this.OnHasErrorChanged(EventArgs.Empty);
                this.InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除自定义的错误
        /// </summary>
        public virtual void ClearCustomerError()
        {
            this.SetCustomerError(false, null);
        }

        /// <summary>
        /// 校验数据
        /// </summary>
        public virtual bool ValidateData()
        {
            // An empty control that must be filled is the only error found here.
            if (this._mustInput && this._nullValue)
            {
                // _itemName is passed as a one-element argument array even when null; in that case
                // it formats as an empty string.
                this.SetError(true, ControlErrorCode.DKC_0001, this._itemName);
                return false;
            }
            // Clears only the built-in error; a custom error from SetCustomerError stays.
            this.ClearError();
            return true;
        }

        /// <summary>
        /// 清除控件的值
        /// </summary>
        public virtual void ClearValue()
        {
            // Without nulls, the control is reset to the current time instead.
            if (this._allowNull) this.Value = null;
            else this.Value = DateTime.Now;
        }

        /// <summary>
        /// 设置控件错误信息
        /// </summary>
        /// <param name="hasError">是否有错误</param>
        /// <param name="code">控件错误编码</param>
        /// <param name="args">编码需要替换的参数</param>
        protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
        {
            // Nothing changes unless the flag or the code differs. Repeating the same code with
            // other args keeps the earlier message.
            if (this._hasError != hasError || this._errorCode != code)
            {
                this._hasError = hasError;
                this._errorCode = code;
                // The message is the enum's description from EnumEx.GetDescription, run through
                // String.Format when args are given.
                if (args != null && args.Length > 0) this._errorMessage = String.Format(Brisalin.Utilities.EnumEx.GetDescription(this._errorCode, true), args);
                else this._errorMessage = Brisalin.Utilities.EnumEx.GetDescription(this._errorCode, true);
                // Raised after all three fields are updated, so handlers read a matching HasError,
                // ErrorCode and ErrorMessage.
                this.OnHasErrorChanged(EventArgs.Empty);
                this.InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除错误信息
        /// </summary>
        protected void ClearError()
        {
            SetError(false, ControlErrorCode.DKC_0000);
        }
        #endregion

        #region 异步操作
        /// <summary>
        /// 异步操作开始前，禁用控件
        /// </summary>
        /// <param name="doFocus">是否进行获得焦点</param>
        public virtual void BeginAsync(ref bool doFocus)
        {
            // Focus is remembered only when the caller asks for it and this control has it. In
            // that case doFocus is cleared, and EndAsync puts focus back here.
            this._asyncBeginFocused = false;
            if (doFocus && this.Focused)
            {
                this._asyncBeginFocused = true;
                doFocus = false;
            }
            // The prior Enabled state is saved so EndAsync restores it rather than forcing true. A
            // second BeginAsync before EndAsync would save the disabled state.
            this._asyncBeginStatus = this.Enabled;
            this.Enabled = false;
        }

        /// <summary>
        /// 异步操作结束时，让控件启用
        /// </summary>
        public virtual void EndAsync()
        {
            this.Enabled = this._asyncBeginStatus;
            // Focus is restored after re-enabling, since a disabled control cannot take focus.
            if (this._asyncBeginFocused) this.Focus();
        }
        #endregion

    }
}
