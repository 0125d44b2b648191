/*
 * Text box that keeps its contents within a set of rules: matches of the Rejected pattern are
 * stripped, single-line text is cut at the first line break, length is held to MaxLength, and the
 * text is padded up to MinLength with PaddingChar while the control is not focused. Typing,
 * deleting, cutting and pasting set _isSettingText before the change, so OnTextChanged accepts the
 * result as already filtered; any other change is filtered again through SetTextValue. After each
 * accepted change, ValidateData checks the rules, records an error code and message, raises
 * HasErrorChanged and recomputes the border color that WndProc paints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 限制内容的输入文本框基类。
    /// </summary>
    public abstract class TextBoxRejected : TextBox, IDataVerifiable, IMustInput, IDKControl, IAsyncControl
    {
        /// <summary>
        /// Key under which HasErrorChanged handlers are stored in the component's Events list.
        /// </summary>
        private static readonly object EventHasErrorChanged = new object();

        /// <summary>
        /// 当 HasError 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当 HasError 属性的值更改时发生。")]
        public event EventHandler HasErrorChanged
        {
            add
            {
                this.Events.AddHandler(EventHasErrorChanged, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventHasErrorChanged, value);
            }
        }

        /// <summary>
        /// Set when Validating was cancelled, so the focus that returns afterwards keeps the caret
        /// where the user left it.
        /// </summary>
        private bool _validatingCancel;
        private bool _entered;
        private bool _mouseOver;
        /// <summary>
        /// Last color returned by BorderColorPaint.GetBorderColor; a repaint is requested only when
        /// a newly computed color differs from it.
        /// </summary>
        private Color? _borderColor = null;

        private char? _paddingChar = null;
        private string _rejected;
        private string _regular;
        private int _minLength;
        private TextPadStyle _textPad;
        private EnteredSelectTextStyle _enteredSelectTextStyle;
        protected string _textValue;
        /// <summary>
        /// True while a text change is either made by this class itself or comes from a key or
        /// clipboard action whose characters already passed the filter; OnTextChanged then raises
        /// the event without filtering again.
        /// </summary>
        protected bool _isSettingText;
        private bool _showBorderColor = true;

        private string _itemName;
        private bool _mustInput;
        private bool _hasError;
        private bool _hasCustomerError;
        private ControlErrorCode _errorCode;
        private string _errorMessage;
        private string _customerErrorMessage;
        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
        private bool _showMustInputAlert = true;
        private bool _canLostFocusOnError = true;

    /// <summary>
    /// base.MaxLength is set directly, so the overridden setter's MinLength adjustment does not run
    /// during construction.
    /// </summary>
    public TextBoxRejected()
        {
            CommonSetting.InitControls(this);
            base.MaxLength = 1000;
        }

        #region Property

        /// <summary>
        /// 设置控件是否获取焦点。
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool Entered
        {
            get { return _entered; }
            protected set
            {
                // Entered also controls padding: FormatText adds padding only while it is false.
                if (_entered != value)
                {
                    _entered = value;
                    InvalidateBorder();
                }
            }
        }
        /// <summary>
        /// 设置鼠标是否在控件上。
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool MouseOver
        {
            get { return _mouseOver; }
            protected set
            {
                if (_mouseOver != value)
                {
                    _mouseOver = value;
                    InvalidateBorder();
                }
            }
        }
        /// <summary>
        /// 控件显示边框颜色。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示边框颜色。")]
        [DefaultValue(true)]
        public bool ShowBorderColor
        {
            get { return _showBorderColor; }
            set
            {
                if (_showBorderColor != value)
                {
                    _showBorderColor = value;
                    InvalidateBorder();
                }
            }
        }
        /// <summary>
        /// 设置或获取允许输入的最小长度。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置允许输入的最小长度。")]
        [DefaultValue(0)]
        public virtual int MinLength
        {
            // The stored minimum is clamped to the current MaxLength; for example, _minLength 8
            // with MaxLength 5 reads as 5.
            get { return Math.Min(_minLength, MaxLength); }
            set
            {
                // Negative values and values above MaxLength are ignored without an error.
                if (value < 0 || value > MaxLength) return;

                if (_minLength != value)
                {
                    // Only a higher minimum re-runs SetTextValue, because it may call for more
                    // padding; for example, text "12" with PaddingChar '0', Left padding and no
                    // focus becomes "0012" when MinLength goes from 0 to 4. A lower minimum leaves
                    // padding that was already added in place.
                    if (value > MinLength)
                    {
                        _minLength = value;
                        SetTextValue();
                    }
                    else
                        _minLength = value;
                }
            }
        }
        /// <summary>
        /// 设置或获取Unicode 填充字符，来达到指定的允许输入的最小长度。填充字符不受过滤限制。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置Unicode 填充字符，来达到指定的允许输入的最小长度。填充字符不受过滤限制。")]
        [DefaultValue(null)]
        public virtual char? PaddingChar
        {
            get { return _paddingChar; }
            set
            {
                if (_paddingChar != value)
                {
                    // Only switching padding on from none re-formats the current text; changing
                    // the character or clearing it leaves existing padding as it is.
                    if (!_paddingChar.HasValue && value.HasValue)
                    {
                        _paddingChar = value;
                        SetTextValue();
                    }
                    else
                        _paddingChar = value;
                }
            }
        }
        /// <summary>
        /// 获取或设置填充指定的 Unicode 字符来达到指定的总长度的对齐方式。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置填充指定的 Unicode 字符来达到指定的总长度的对齐方式。")]
        [DefaultValue(TextPadStyle.Left)]
        public virtual TextPadStyle TextPad
        {
            get { return _textPad; }
            set
            {
                // A new alignment is not applied to the current text; it takes effect the next
                // time the text is formatted.
                if (_textPad != value)
                    _textPad = value;
            }
        }
        /// <summary>
        /// 获取符合规则的文本。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取符合规则的文本，未通过校验时为string.Empty")]
        [DefaultValue(null)]
        public virtual string TextValue
        {
            get { return _textValue; }
        }
        /// <summary>
        /// 规则。需要限制输入的字符。填充字符不受过滤限制。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置限制输入的字符。填充字符不受过滤限制。")]
        [DefaultValue(null)]
        protected virtual string Rejected
        {
            get { return _rejected; }
            set
            {
                // The value is a regular-expression pattern, and every match is removed from the
                // text; setting it re-filters the current contents at once.
                if (_rejected != value)
                {
                    _rejected = value;
                    SetTextValue();
                }
            }
        }
        /// <summary>
        /// 正则表达式。需要匹配的正则表达式。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置输入内容应该符合的正则表达式")]
        [DefaultValue(null)]
        protected virtual string Regular
        {
            get { return _regular; }
            set
            {
                // Changing the pattern re-validates the current text but never alters it.
                if (_regular != value)
                {
                    _regular = value;
                    ValidateData();
                }
            }
        }
        /// <summary>
        /// 输入字符长度的值。
        /// </summary>
        [DefaultValue(1000)]
        public override int MaxLength
        {
            get
            {
                return base.MaxLength;
            }
            set
            {
                base.MaxLength = value;
                // Through the MinLength setter this lowers the minimum to the new maximum, and
                // that path does not re-format the text.
                if (value < _minLength) MinLength = value;
            }
        }
        /// <summary>
        /// 该文本框内的所有输入文本。
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            // Assigned text goes through the full pipeline: rejected characters are removed, the
            // text is cut to MaxLength without counting the current contents, and it is padded
            // when the control is not focused.
            set { SetTextValue(value); }
        }
        /// <summary>
        /// 文本框 TextBox 中当前选定的文本。
        /// </summary>
        public override string SelectedText
        {
            get { return base.SelectedText; }
            // Assignments are handled like a paste: filtered, cut to the remaining room, and open
            // to cancellation by OnPaste. An empty string removes the selection.
            set { if (string.IsNullOrEmpty(value)) base.SelectedText = value; else PasteChars(value); }
        }
        #endregion
        #region IDataVerifiable 成员

        /// <summary>
        /// 控件的项目名。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件的项目名。")]
        [DefaultValue(null)]
        public string CDItemName
        {
            get { return _itemName; }
            // Passed as the first format argument of every validation error message.
            set { _itemName = value; }
        }
        #endregion
        #region IMustEnterText 成员

        /// <summary>
        /// 获取或设置控件是否必须选中项目。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否必须选中项目。")]
        [DefaultValue(false)]
        public bool MustInput
        {
            get { return _mustInput; }
            set
            {
                if (_mustInput != value)
                {
                    // Only turning the flag on re-formats the text, since empty text may now need
                    // padding; validation runs on every change.
                    if (!_mustInput && value)
                    {
                        _mustInput = value;
                        SetTextValue();
                    }
                    else
                        _mustInput = value;

                    ValidateData();

                    if (value && _showMustInputAlert)
                        InvalidateBorder();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件在验证输入错误时，如何提示。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件在验证输入错误时，如何提示。")]
        [DefaultValue(InputErrorAlert.Validated)]
        public InputErrorAlert InputErrorAlert
        {
            get { return _errorAlert; }
            set
            {
                if (_errorAlert != value)
                {
                    _errorAlert = value;
                    // The border color may depend on this setting, so it is recomputed.
                    InvalidateBorder();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件是否显示必须输入项目提示。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示必须输入项目提示。")]
        [DefaultValue(true)]
        public bool ShowMustInputAlert
        {
            get { return _showMustInputAlert; }
            set
            {
                if (_showMustInputAlert != value)
                {
                    _showMustInputAlert = value;
                    // Recomputes the border so the must-input hint appears or disappears.
                    InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取或设置当验证不通过时，控件是否可以失去焦点。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
        [DefaultValue(true)]
        public bool CanLostFocusOnError
        {
            get { return _canLostFocusOnError; }
            // Read in OnValidating, where a true value lets the focus leave even while HasError is
            // true.
            set { _canLostFocusOnError = value; }
        }
        /// <summary>
        /// 控件校验时是否有错误。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时是否有错误。")]
        [DefaultValue(false)]
        public bool HasError
        {
            get
            {
                // A custom error and a validation error are tracked separately; either one makes
                // the control report an error.
                return _hasCustomerError || _hasError;
            }
        }
        /// <summary>
        /// 获取控件校验时的错误编码。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        [DefaultValue(ControlErrorCode.DKC_0000)]
        public ControlErrorCode ErrorCode
        {
            get
            {
                // A custom error takes precedence: it supplies both the code DKC_C001 and its own
                // message.
                if (_hasCustomerError)
                    return ControlErrorCode.DKC_C001;

                return _errorCode;
            }
        }
        /// <summary>
        /// 获取控件校验时的错误消息。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        [DefaultValue(null)]
        public string ErrorMessage
        {
            get
            {
                if (_hasCustomerError)
                    return _customerErrorMessage;

                return _errorMessage;
            }
        }
        #endregion
        #region Method

        protected virtual void OnHasErrorChanged(EventArgs e)
        {
            // Handlers are looked up in the Events list under EventHasErrorChanged, the same key
            // the event accessors use.
            var eh = (EventHandler)Events[EventHasErrorChanged];
            if (eh != null) eh(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // An unflagged change, such as one from an IME, is filtered again; if the text then
            // changes, that nested change raises TextChanged, and if it stays, it is raised here.
            if (_isSettingText || !SetTextValue())
            {
                // The flag is consumed by each change, so the next unflagged change is filtered
                // again.
                _isSettingText = false;
                base.OnTextChanged(EventArgs.Empty);
                // Validation runs after TextChanged handlers, so they see the error state left by
                // the previous text.
                ValidateData();
            }
        }
        protected virtual void OnPaste(TextPasteEventArgs e)
        {
            // Handlers receive the already filtered and cut text and may set Cancel to stop the
            // insertion.
            if (TextPaste != null) TextPaste(this, e);
        }
        /// <summary>
        /// 在粘贴字符之前发生，可通过设置 Cancel 取消粘贴。
        /// </summary>
        public event TextPasteEventHandler TextPaste;

        #region 事件处理
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters, and any key while the control is disabled or read-only, pass to
            // the base class unfiltered.
            if (!this.Enabled || this.ReadOnly || char.IsControl(e.KeyChar))
            {
                base.OnKeyPress(e);
                // Backspace flags the coming deletion as valid, so it is not filtered again.
                if (e.KeyChar == 8) // Back
                    _isSettingText = true;
                return;
            }

            base.OnKeyPress(e);
            // A key already handled by a KeyPress subscriber is left alone.
            if (e.Handled) return;

            // The single typed character is run through RejectChars; for example, with Rejected
            // "[^0-9]", typing 'a' leaves an empty string, so the key beeps and is swallowed.
            if (RejectChars(e.KeyChar.ToString()).Length > 0)
                _isSettingText = true;
            else
            {
                WindowsAPI.MessageBeep();
                e.Handled = true;
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;

            // Deleting can only remove characters, so the resulting change is flagged instead of
            // being filtered again.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
                _isSettingText = true;
        }

        protected override void OnEnter(EventArgs e)
        {
            // Entered is set before base.OnEnter, so Enter handlers already see the focused state
            // and unpadded formatting.
            Entered = true;
            base.OnEnter(e);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // After a cancelled Validating, the returning focus is not followed by a selection
            // reset.
            if (_validatingCancel)
            {
                _validatingCancel = false;
                return;
            }

            // With non-empty text, the caret or selection is placed according to
            // _enteredSelectTextStyle; empty text needs no placement.
            int textLength = base.Text.Length;
            if (textLength > 0)
            {
                switch (_enteredSelectTextStyle)
                {
                    case EnteredSelectTextStyle.Left:
                        this.Select(0, 0);
                        break;
                    case EnteredSelectTextStyle.Right:
                        this.Select(textLength, 0);
                        break;
                    case EnteredSelectTextStyle.All:
                        this.SelectAll();
                        break;
                }
            }
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// Saved ReadOnly value from BeginAsync, put back by EndAsync.
        /// </summary>
        private bool _asyncBeginStatus;
        /// <summary>
        /// True when BeginAsync took over a focus request, so EndAsync gives the focus back.
        /// </summary>
        private bool _asyncBeginFocused;

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            // Cancel is set after base.OnValidating, so a Cancel set by a subscriber is also
            // recorded in _validatingCancel.
            if (HasError && !_canLostFocusOnError)
                e.Cancel = true;
            _validatingCancel = e.Cancel;
        }

        protected override void OnValidated(EventArgs e)
        {
            // Entered must be cleared before FormatText runs; otherwise FormatText would return
            // the text unpadded.
            Entered = false;
            // SetText is used, not SetTextValue, so leaving the control only adds padding and does
            // not filter or cut the text.
            SetText(FormatText(base.Text));
            _validatingCancel = false;
            base.OnValidated(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            MouseOver = true;
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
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
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // The native paste never runs, because the message is not passed to the base;
                // PasteChars inserts filtered clipboard text instead.
                case Const.Win.WM_PASTE:
                    PasteChars();
                    return;
                case Const.Win.WM_CUT:
                    // A cut only removes text, so its change is flagged as valid.
                    _isSettingText = true;
                    break;
                case Const.Win.WM_CHAR:
                    if (m.WParam.ToInt32() == (int)Keys.Menu)
                        _isSettingText = true;
                    break;
                case Const.Win.WM_COPY:
                    break;
            }

            // 此处必须在上述语句之后调用，若在之前调用，跟踪发现，输入框并没有执行实际操作
            base.WndProc(ref m);

            // When the default handling leaves Result equal to 1, the flag set for a Delete key, a
            // character or a cut is cleared again.
            if ((int)m.Result == 1)
            {
                switch (m.Msg)
                {
                    case Const.Win.WM_KEYDOWN:
                        if (m.WParam.ToInt32() == (int)Keys.Delete)
                            _isSettingText = false;
                        break;
                    case Const.Win.WM_KEYUP:
                        break;
                    case Const.Win.WM_CHAR:
                        _isSettingText = false;
                        break;
                    case Const.Win.WM_CUT:
                        _isSettingText = false;
                        break;
                }
            }

            // The border is drawn after the default painting, using the cached _borderColor.
            if (m.Msg == Const.Win.WM_PAINT || m.Msg == Const.Win.WM_NCPAINT || m.Msg == Const.Win.WM_CTLCOLOREDIT)
                BorderColorPaint.WmBorderPaint(_borderColor, this.Width, this.Height, ref m);
        }

        #endregion
        /// <summary>
        /// 失效边框。
        /// </summary>
        private void InvalidateBorder()
        {
            // The color is derived from focus and mouse state. Invalidating the control's bounds
            // in the parent, children included, repaints the control together with the area it
            // covers in the parent.
            Color? color = BorderColorPaint.GetBorderColor(this, _entered, _mouseOver);
            if (color != _borderColor)
            {
                _borderColor = color;

                if (this.Parent == null)
                    this.Invalidate();
                else
                    this.Parent.Invalidate(Bounds, true);
            }
        }

        /// <summary>
        /// 设置文本值。内部使用。
        /// </summary>
        private bool SetTextValue()
        {
            // Re-runs the whole pipeline on the current contents; used when a rule changes.
            return SetTextValue(base.Text);
        }
        /// <summary>
        /// 设置文本值。内部使用。
        /// </summary>
        /// <param name="text"></param>
        private bool SetTextValue(string text)
        {
            // Order matters: reject, then cut to MaxLength, then pad. For example, with Rejected
            // "[^0-9]", MaxLength 4, MinLength 4, PaddingChar '0', Left padding and no focus,
            // "a1b2c" becomes "12" and then "0012".
            text = RejectChars(text);
            text = LimitLength(text, true);
            text = FormatText(text);
            // Returns true only when the resulting text differs from the current text and was
            // written.
            return SetText(text);
        }
        /// <summary>
        /// 设置文本值。内部使用。
        /// </summary>
        /// <param name="text"></param>
        private bool SetText(string text)
        {
            var old = base.Text;
            if (old != text)
            {
                // The flag makes the nested OnTextChanged raise the event and validate without
                // filtering again; it is reset afterwards in case no change event consumed it.
                _isSettingText = true;
                base.Text = text;
                _isSettingText = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 除去不合法字符后的有效文字。内部使用。
        /// </summary>
        /// <param name="chars"></param>
        /// <returns></returns>
        private string RejectChars(string chars)
        {
            // Null and empty strings are returned unchanged.
            if (string.IsNullOrEmpty(chars)) return chars;

            if (!this.Multiline)
            {
                // In single-line mode, everything from the first Environment.NewLine on is
                // dropped; for example, "AB\r\nCD" becomes "AB".
                var index = chars.IndexOf(Environment.NewLine);
                if (index > -1) chars = chars.Remove(index);
            }

            if (string.IsNullOrEmpty(_rejected)) return chars;

            // Every match of the pattern is removed, not only the first one.
            chars = Regex.Replace(chars, _rejected, string.Empty);
            return chars;
        }
        /// <summary>
        /// 格式化文本。非Entered时，根据设置添加填充字符。
        /// </summary>
        /// <param name="text">文本</param>
        /// <returns></returns>
        private string FormatText(string text)
        {
            if (!_entered)
            {
                if (_paddingChar.HasValue)
                {
                    int length = text != null ? text.Length : 0;
                    int min = MinLength;

                    // Padding is added when empty required text has a positive minimum, or when
                    // non-empty text is shorter than the minimum; empty optional text stays empty.
                    // For example, MinLength 5, '0' and Right padding turn "AB" into "AB000".
                    if ((_mustInput && min > 0 && length == 0) || (length > 0 && min > length))
                    {
                        min = Math.Max(_mustInput ? 1 : 0, min);

                        if (text == null) text = string.Empty;
                        if (_textPad == TextPadStyle.Left)
                            text = text.PadLeft(min, _paddingChar.Value);
                        else
                            text = text.PadRight(min, _paddingChar.Value);
                    }
                }
            }

            return text;
        }
        /// <summary>
        /// 对输入的字符串按照设置进行限制。内部使用。
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string LimitLength(string input, bool ignoreText = false)
        {
            // A MaxLength of 0 counts as no limit.
            if (MaxLength == 0 || string.IsNullOrEmpty(input)) return input;

            int inputLength = input.Length;
            int limitLength = MaxLength;
            // For an insertion, the room left is MaxLength minus the current length plus the
            // selection it replaces; for example, with MaxLength 10, 8 characters and 3 selected,
            // the room is 5, so "ABCDEFG" is cut to "ABCDE".
            if (!ignoreText) limitLength -= base.Text.Length - this.SelectionLength;
            // With no room left, nothing can be inserted.
            if (limitLength <= 0) return string.Empty;

            return inputLength > limitLength ? input.Substring(0, limitLength) : input;
        }
        /// <summary>
        /// 将剪贴板中的内容获取并粘贴处理。
        /// </summary>
        private void PasteChars()
        {
            // A disabled or read-only control ignores a paste silently, without a beep.
            if (!this.Enabled || this.ReadOnly)
                return;

            // Unicode text is preferred, with plain text as the fallback; if the clipboard holds
            // neither, nothing happens.
            object obj = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
            if (obj == null)
            {
                obj = Clipboard.GetDataObject().GetData(DataFormats.Text);
                if (obj == null) return;
            }
            PasteChars(obj.ToString());
        }
        /// <summary>
        /// 将指定的字符粘贴处理。
        /// </summary>
        private void PasteChars(string chars)
        {
            // An empty string gives audible feedback instead of changing the text.
            if (string.IsNullOrEmpty(chars))
            {
                WindowsAPI.MessageBeep();
                return;
            }

            chars = RejectChars(chars);
            // The text is cut to the room left after replacing the current selection.
            chars = LimitLength(chars, false);

            if (chars.Length > 0)
            {
                var args = new TextPasteEventArgs(chars);
                OnPaste(args);
                if (args.Cancel) return;

                // The inserted text is already filtered, so the resulting change is flagged.
                _isSettingText = true;
                base.SelectedText = chars;
                _isSettingText = false;
            }
            else
                WindowsAPI.MessageBeep();
        }
        #endregion
        #region IAsyncControl

        /// <summary>
        /// Makes the control read-only for the duration of asynchronous work. If the caller asked
        /// for focus and the control already has it, doFocus is cleared and EndAsync restores the
        /// focus instead. Each call must be paired with EndAsync, because a second BeginAsync would
        /// save the read-only state it set itself.
        /// </summary>
        public virtual void BeginAsync(ref bool doFocus)
        {
            _asyncBeginFocused = false;
            if (doFocus && this.Focused)
            {
                _asyncBeginFocused = true;
                doFocus = false;
            }
            _asyncBeginStatus = this.ReadOnly;
            this.ReadOnly = true;
        }

        public virtual void EndAsync()
        {
            // Restores the ReadOnly value saved by BeginAsync, then refocuses only if BeginAsync
            // took over the focus request.
            this.ReadOnly = _asyncBeginStatus;
            if (_asyncBeginFocused)
                this.Focus();
        }

        #endregion
        #region IDataVerifiable

        /// <summary>
        /// 设置控件校验时自定义的错误验证。
        /// </summary>
        public virtual void SetCustomerError(bool hasError, string errorMessage)
        {
            // Passing the same flag and message again does nothing, so the event and the repaint
            // happen only on a real change.
            if (_hasCustomerError != hasError || _customerErrorMessage != errorMessage)
            {
                _hasCustomerError = hasError;
                _customerErrorMessage = errorMessage;
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除控件校验时自定义的错误验证。
        /// </summary>
        public virtual void ClearCustomerError()
        {
            // Clears the custom error and its message together, which raises HasErrorChanged only
            // if one was set.
            SetCustomerError(false, null);
        }

        /// <summary>
        /// 进行控件校验。
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateData()
        {
            // The first failing rule wins: an empty required value gives DKC_0001, text shorter
            // than the stored minimum gives DKC_0002, and a pattern mismatch gives DKC_0004. The
            // text checked includes any padding; for example, with MinLength 4, "12" fails while
            // the control is focused, but "0012" passes after leaving with PaddingChar '0'.
            string text = base.Text;
            if (_mustInput && text.Length == 0)
            {
                SetError(true, ControlErrorCode.DKC_0001, _itemName);
                return false;
            }

            // Empty text is not checked for length here; it fails only through the must-input rule
            // above.
            if (_minLength > 0 && text.Length > 0 && _minLength > text.Length)
            {
                SetError(true, ControlErrorCode.DKC_0002, _itemName, _minLength);
                return false;
            }

            // The pattern is applied only to non-empty text, so an optional field left blank
            // passes.
            if (text.Length > 0 &&
                _regular != null && _regular.Length > 0 && !Regex.IsMatch(text, _regular))
            {
                SetError(true, ControlErrorCode.DKC_0004, _itemName);
                return false;
            }
            ClearError();
            return true;
        }
        /// <summary>
        /// 清除输入值。
        /// </summary>
        public virtual void ClearValue()
        {
            this.Clear();
        }

        protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
        {
            // Only a change of flag or code rebuilds the message and raises the event; a repeated
            // call with the same code keeps the earlier message even if its arguments differ.
            if (_hasError != hasError || _errorCode != code)
            {
                _hasError = hasError;
                _errorCode = code;
                // The message is the code's description, formatted with the item name and, for
                // DKC_0002, the minimum length.
                if (args != null && args.Length > 0)
                    _errorMessage = string.Format(code.GetDescription(true), args);
                else
                    _errorMessage = code.GetDescription(true);

                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        protected void ClearError()
        {
            // Resetting to DKC_0000 marks the validation error state as clear; a custom error is
            // not affected.
            SetError(false, ControlErrorCode.DKC_0000);
        }
        #endregion
    }
}
