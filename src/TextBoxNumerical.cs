/*
 * Keeps a WinForms text box holding a formatted decimal number. Typed keys, Backspace and Delete,
 * paste and cut messages, the Text, SelectedText and DataValue setters, and any other text change
 * all run through one chain. RejectChars builds a comma-free candidate. On keyboard and paste
 * edits, CheckInputedText tests it against the digit and range limits. FormatText then parses,
 * clamps and formats it and sets _dataValue, and the result is written under _isSettingText; on
 * those edits the caret is placed by the Get…SelectionStart helpers. Formatting switches on
 * _entered, which is true from Enter until Validated. ValidateData runs after each raised
 * TextChanged, and the error state drives HasErrorChanged and the painted border color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Brisalin.Utilities;
using System.Globalization;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 支持数字输入的可编辑文本框。
    /// </summary>
    public abstract class TextBoxNumerical : TextBox, IDataVerifiable, IMustInput, IDKControl, IAsyncControl
    {
        #region 字段
        #region 常量

        private const string REJECT_CHARS = "[^0-9]";
        /// <summary>
        /// Regex pattern used by RejectChars: anything other than a minus sign, a dot or an ASCII
        /// digit is stripped from incoming characters before they are checked, so "a-1b2.5" becomes
        /// "-12.5".
        /// </summary>
        private const string REJECT_CHARS_ALL = "[^-.0-9]";
        /// <summary>
        /// The two-character text "-." is a partial entry (sign, then point, no digits yet).
        /// CheckInputedText accepts it, FormatText treats it as zero, and GetKeySelectionStart puts
        /// the caret after both characters.
        /// </summary>
        private const string REJECT_CHARS_NP = "-.";

        /// <summary>
        /// Integer-part prefixes for the .NET custom format built in ToText. ToText appends "0" or
        /// "#" and the decimal part, giving for example "#,##0.00" with separators or "####0.00"
        /// without.
        /// </summary>
        private const string COMMA_HAS = "#,##";
        private const string COMMA_NOT = "####";

        #endregion
        #region 私有字段

        //验证数据失败
        private bool _validatingCancel;
        /// <summary>
        /// True from OnEnter until OnValidated. While it is set, ToText uses the editing format for
        /// separators and decimals, and FormatText leaves a lone "-" or "." as typed.
        /// </summary>
        private bool _entered;
        private bool _mouseOver;
        /// <summary>
        /// Last color returned by BorderColorPaint.GetBorderColor. InvalidateBorder repaints only
        /// when the new color differs, and WndProc passes this value to the border painter.
        /// </summary>
        private Color? _borderColor;
        /// <summary>
        /// Chooses where the caret goes in OnGotFocus: whole text selected, start or end. Any other
        /// value leaves the selection as the base set it.
        /// </summary>
        private EnteredSelectTextStyle _enteredSelectTextStyle;

        /// <summary>
        /// X is the allowed count of integer digits and Y of decimal digits. Y also decides whether
        /// a point may be typed at all (Y of 0 rejects '.'), and a positive X caps the value bounds
        /// through SetDNumberValue.
        /// </summary>
        private DNumber _number = DNumber.Empty;
        /// <summary>
        /// User-set bounds. They are combined with the Number-derived bounds in SetMaxOrMinValue
        /// and are not used directly for checking.
        /// </summary>
        private decimal _maxValue = 70000000000000000000000000000M;
        private decimal _minValue = -70000000000000000000000000000M;

        /// <summary>
        /// Bounds implied by Number.X and AllowNegative, rebuilt by SetDNumberValue.
        /// </summary>
        private decimal _maxDNumberValue = decimal.MaxValue;
        private decimal _minDNumberValue = decimal.MinValue;
        /// <summary>
        /// Effective bounds, the tighter of the user and Number-derived limits. CheckInputedText
        /// rejects values outside them when LimitInputKind has Range, and FormatText clamps every
        /// parsed value to them through CheckDataValue.
        /// </summary>
        private decimal _maxNumberValue = decimal.MaxValue;
        private decimal _minNumberValue = decimal.MinValue;

        /// <summary>
        /// 当前值
        /// </summary>
        protected decimal? _dataValue;

        /// <summary>
        /// Read by RejectChars, which drops a typed '-' when this is false, and with the Range flag
        /// by CheckInputedText. It also sets the lower Number-derived bound to 0.
        /// </summary>
        private bool _allowNegative = true;
        /// <summary>
        /// Always shows separators; NoFocus shows them only while not entered; any other kind shows
        /// none. The caret helpers count one extra character per three digits when separators show.
        /// </summary>
        private ShowDigitalKind _thousandsSeparator = ShowDigitalKind.Always;
        private ShowDigitalKind _showDecimalPlaces = ShowDigitalKind.Always;
        /// <summary>
        /// Flags: Integer caps integer digits at Number.X, Decimal caps decimal digits at Number.Y,
        /// and Range enforces the effective bounds during input. FormatText still clamps to the
        /// bounds whatever the flags.
        /// </summary>
        private LimitInputKind _limitInputKind = LimitInputKind.None;

        /// <summary>
        /// Set around each write to base.Text made by the control itself, so OnTextChanged raises
        /// TextChanged directly instead of filtering and reformatting the text again.
        /// </summary>
        private bool _isSettingText;

        #endregion
        #region IDataVerifiable 私有字段

        private bool _showBorderColor = true;
        private string _itemName;
        /// <summary>
        /// When true, empty text fails ValidateData with DKC_0001.
        /// </summary>
        private bool _mustInput;
        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
        private bool _showMustInputAlert = true;
        /// <summary>
        /// When false, OnValidating cancels while HasError holds, so focus stays in the box.
        /// </summary>
        private bool _canLostFocusOnError = true;

        /// <summary>
        /// _hasError and _errorCode come from ValidateData through SetError. _hasCustomerError
        /// comes from SetCustomerError and takes precedence in ErrorCode and ErrorMessage.
        /// </summary>
        private bool _hasError;
        private bool _hasCustomerError;
        private ControlErrorCode _errorCode;
        private string _errorMessage;
        private string _customerErrorMessage;

        #endregion
        #region IAsyncControl 私有字段

        /// <summary>
        /// Hold ReadOnly and the focus state from when BeginAsync ran, so EndAsync can restore
        /// them. A second BeginAsync before EndAsync overwrites them.
        /// </summary>
        private bool _asyncBeginStatus;
        private bool _asyncBeginFocused;

        #endregion

        #endregion
        #region 事件
        #region IDataVerifiable 事件

        /// <summary>
        /// Key into the inherited Events list under which HasErrorChanged handlers are stored.
        /// </summary>
        private static readonly object EventHasErrorChanged = new object();

        #endregion

        #endregion
        #region 构造函数

        /// <summary>
        /// 初始化 TextBoxNumerical 类的新实例。
        /// </summary>
        public TextBoxNumerical()
        {
            // Numbers are right-aligned and IME input is off. The TextAlign and ImeMode properties
            // below are hidden from the designer, so these settings are not shown there.
            base.TextAlign = HorizontalAlignment.Right;
            base.ImeMode = ImeMode.Off;

            CommonSetting.InitControls(this);
        }

        #endregion
        #region 属性
        #region 新增公开属性

        /// <summary>
        /// 获取或设置一个值，该值指示控件是否被输入。
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual bool Entered
        {
            get
            { return _entered; }
            protected set
            {
                // Only a real change repaints the border, since the border color depends on the
                // entered state.
                if (_entered != value)
                {
                    _entered = value;
                    InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示鼠标是否在控件范围内。
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual bool MouseOver
        {
            get
            { return _mouseOver; }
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
        /// 获取或设置数字的精度，DNumber.X为整数位的有效位数，DNumber.Y为小数位的有效位数
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置数字的精度，DNumber.X为整数位的有效位数，DNumber.Y为小数位的有效位数")]
        [DefaultValue(typeof(DNumber), "0, 0")]
        public virtual DNumber Number
        {
            get
            { return _number; }
            set
            {
                if (_number != value)
                {
                    _number = value;

                    // The Number-derived bounds are rebuilt before reformatting, so the current
                    // value is clamped to the new digit limit and redrawn with the new decimal
                    // places. The text is reformatted even when the bounds stay the same.
                    SetDNumberValue();
                    SetTextValue();
                }
            }
        }

        /// <summary>
        /// 获取或设置允许输入的数字最大值
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置允许输入的数字最大值")]
        [DefaultValue(typeof(decimal), "70000000000000000000000000000")]
        [Localizable(true)]
        public virtual decimal MaxValue
        {
            get
            { return _maxValue; }
            set
            {
                // A maximum below the current minimum is ignored without notice, so MinValue never
                // exceeds MaxValue. When lowering both below the old minimum, set MinValue first.
                if (value < _minValue)
                { return; }
                if (_maxValue != value)
                {
                    _maxValue = value;

                    // The text is reformatted only when the effective bounds moved. FormatText
                    // then clamps the current value; for example a value of 150 becomes 100 under
                    // a new maximum of 100.
                    if (SetMaxOrMinValue())
                    {
                        SetTextValue();
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置允许输入的数字最小值
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置允许输入的数字最小值")]
        [DefaultValue(typeof(decimal), "-70000000000000000000000000000")]
        [Localizable(true)]
        public virtual decimal MinValue
        {
            get
            { return _minValue; }
            set
            {
                // Mirror of MaxValue: a minimum above the current maximum is ignored.
                if (value > _maxValue)
                { return; }
                if (_minValue != value)
                {
                    _minValue = value;

                    if (SetMaxOrMinValue())
                    {
                        SetTextValue();
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置文本框的数值
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置文本框的数值")]
        [DefaultValue(null)]
        public decimal? DataValue
        {
            get
            { return _dataValue; }
            set
            {
                // The value is turned into text and sent through the same filter and formatter as
                // other text. _dataValue is therefore assigned by FormatText and may end up
                // clamped rather than equal to the value given.
                if (_dataValue != value)
                {
                    SetTextValue(value.HasValue ? value.ToString() : string.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置是否允许输入负数
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置是否允许输入负数")]
        [DefaultValue(true)]
        public virtual bool AllowNegative
        {
            get
            { return _allowNegative; }
            set
            {
                if (_allowNegative != value)
                {
                    _allowNegative = value;

                    // Turning negatives off raises the lower Number-derived bound to 0. The text
                    // is reformatted only if the effective bounds changed, which clamps a negative
                    // value to the new minimum.
                    bool isChanged = SetDNumberValue();
                    if (isChanged)
                    {
                        SetTextValue();
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示如何显示千位分隔符（逗号）。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示如何显示千位分隔符（逗号）。")]
        [DefaultValue(typeof(ShowDigitalKind), "Always")]
        public virtual ShowDigitalKind ThousandsSeparator
        {
            get
            { return _thousandsSeparator; }
            set
            {
                // Values outside the enum are ignored rather than stored.
                if (!Enum.IsDefined(typeof(ShowDigitalKind), value))
                { return; }

                if (_thousandsSeparator != value)
                {
                    _thousandsSeparator = value;
                    // Reformats at once with the new separator rule.
                    SetTextValue();
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示如何显示小数位数。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示如何显示小数位数。")]
        [DefaultValue(typeof(ShowDigitalKind), "Always")]
        public virtual ShowDigitalKind ShowDecimalPlaces
        {
            get
            { return _showDecimalPlaces; }
            set
            {
                if (!Enum.IsDefined(typeof(ShowDigitalKind), value))
                { return; }

                if (_showDecimalPlaces != value)
                {
                    _showDecimalPlaces = value;
                    // Reformats at once with the new decimal rule.
                    SetTextValue();
                }
            }
        }

        /// <summary>
        /// 获取或设置输入限制种类
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置输入限制种类")]
        [DefaultValue(typeof(LimitInputKind), "None")]
        public virtual LimitInputKind LimitInputKind
        {
            get
            { return _limitInputKind; }
            set
            {
                if (!Enum.IsDefined(typeof(LimitInputKind), value))
                { return; }

                if (_limitInputKind != value)
                {
                    _limitInputKind = value;
                    // Changing the flags reformats the text but does not re-check it against them.
                    // The flags apply to later input through CheckInputedText.
                    SetTextValue();
                }
            }
        }

        #endregion
        #region 隐藏文本框属性

        /// <summary>
        /// 使用此属性，将不起作用。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteStringCollection AutoCompleteCustomSource
        {
            // Hidden from the designer and from IntelliSense, but still passed through to the
            // base.
            get
            { return base.AutoCompleteCustomSource; }
            set
            { base.AutoCompleteCustomSource = value; }
        }

        /// <summary>
        /// 使用此属性，将不起作用。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteMode AutoCompleteMode
        {
            get
            { return base.AutoCompleteMode; }
            set
            { base.AutoCompleteMode = value; }
        }

        /// <summary>
        /// 使用此属性，将不起作用。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoCompleteSource AutoCompleteSource
        {
            get
            { return base.AutoCompleteSource; }
            set
            { base.AutoCompleteSource = value; }
        }

        /// <summary>
        /// 使用此属性，将不起作用。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new CharacterCasing CharacterCasing
        {
            get
            { return base.CharacterCasing; }
            set
            { base.CharacterCasing = value; }
        }

        /// <summary>
        /// 此属性被覆盖，将不起作用。
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Multiline
        {
            get
            { return base.Multiline; }
            set
            { base.Multiline = value; }
        }

        /// <summary>
        /// 设置对齐方式为HorizontalAlignment.Right,且不能修改
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new HorizontalAlignment TextAlign
        {
            get
            { return base.TextAlign; }
            set
            { base.TextAlign = value; }
        }

        /// <summary>
        /// 设置对齐方式为ImeMode.Off,且不能修改
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ImeMode ImeMode
        {
            get
            { return base.ImeMode; }
            set
            { base.ImeMode = value; }
        }

        /// <summary>
        /// 获取一个值，该值指示是否启用 Input Method Editor (IME) 模式,且无法启用
        /// </summary>
        protected override bool CanEnableIme
        {
            // Returning false keeps the IME from being switched on for this box, whatever ImeMode
            // says.
            get
            { return false; }
        }

        /// <summary>
        /// 获取或设置用户可在文本框控件中输入或粘贴的最大字符数,且无法设置
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override int MaxLength
        {
            get
            { return base.MaxLength; }
            set
            { base.MaxLength = value; }
        }

        /// <summary>
        /// 隐藏text属性
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            { return base.Text; }
            // Assigning Text filters and formats the value, so reading Text back may differ from
            // what was set. For example "abc12" comes back as "12", or with decimals added.
            set
            { SetTextValue(value); }
        }

        /// <summary>
        /// 获取或设置一个字符串，该字符串指示控件中的当前选定文本。
        /// </summary>
        public override string SelectedText
        {
            get
            { return base.SelectedText; }
            // Assigning SelectedText acts as a paste at the selection. It goes through the filter,
            // the checks and the TextPaste event, and it is dropped without notice when rejected.
            set
            { PasteChars(value); }
        }

        /// <summary>
        /// 获取或设置用作密码掩码的字符。
        /// 因为不使用,所以隐藏
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new char PasswordChar
        {
            get
            { return base.PasswordChar; }
            set
            { base.PasswordChar = value; }
        }

        /// <summary>
        /// 显示在多行文本框中的滚动条类型
        /// 单行属性无意义
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new ScrollBars ScrollBars
        {
            get
            { return base.ScrollBars; }
            set
            { base.ScrollBars = value; }
        }

        /// <summary>
        /// 获取或设置是否使用该平台上的默认密码字符
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new bool UseSystemPasswordChar
        {
            get
            { return base.UseSystemPasswordChar; }
            set
            { base.UseSystemPasswordChar = value; }
        }
        #endregion
        #endregion
        #region 方法
        #region 受保护方法

        /// <summary>
        /// 触发 HasErrorChanged 事件。
        /// </summary>
        /// <param name="e">一个 EventArgs，它包含事件数据。</param>
        protected virtual void OnHasErrorChanged(EventArgs e)
        {
            // Handlers are read from the Events list; if none are registered, nothing is called.
            EventHandler handler = (EventHandler)this.Events[EventHasErrorChanged];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// 引发 TextChanged 事件。
        /// </summary>
        /// <param name="e">一个 EventArgs，它包含事件数据。</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // _isSettingText marks changes the control made itself. It is cleared before raising
            // TextChanged, so a handler that sets Text is reformatted again. Any other change,
            // such as direct base input or Undo, is run through SetTextValue to filter and
            // reformat it, which keeps Text numeric whatever the source; when that leaves the text
            // as it is, TextChanged is raised here.
            if (_isSettingText || !SetTextValue())
            {
                _isSettingText = false;
                base.OnTextChanged(EventArgs.Empty);
                // Must-input errors are refreshed after every raised text change, once the
                // TextChanged handlers have run.
                ValidateData();
            }
        }

        /// <summary>
        /// 在粘贴字符之前调用，可通过设置 Cancel 取消粘贴。
        /// </summary>
        /// <param name="e">一个 TextPasteEventArgs，它包含事件数据。</param>
        protected virtual void OnPaste(TextPasteEventArgs e)
        {
            // Called from PasteChars only after the candidate text has passed the checks, so
            // handlers see only pastes that would be accepted. Setting e.Cancel drops the paste.
            if (TextPaste != null) TextPaste(this, e);
        }
        /// <summary>
        /// 在粘贴字符之前发生，可通过设置 Cancel 取消粘贴。
        /// </summary>
        public event TextPasteEventHandler TextPaste;

        /// <summary>
        /// 引发 KeyPress 事件。
        /// </summary>
        /// <param name="e">一个 KeyPressEventArgs，它包含事件数据。</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base runs first so KeyPress handlers can mark the key handled and skip the
            // numeric handling.
            base.OnKeyPress(e);

            if (e.Handled)
            { return; }

            // Control characters, and any key on a disabled or read-only box, are passed on, with
            // Backspace as the one exception.
            if (!Enabled || ReadOnly || char.IsControl(e.KeyChar))
            {
                // When the box is editable, OnKeyDown has already run BackChars for Backspace, so
                // the character message is marked handled to keep the native box from deleting a
                // second character. The cases OnKeyDown leaves to the native box are let through
                // here too: caret at 0, a single character before the caret, or all text selected.
                if (e.KeyChar == (char)Keys.Back)
                {
                    int selectionStart = SelectionStart;
                    int selectionLength = SelectionLength;
                    int length = this.TextLength;

                    if (selectionStart == 0 || (selectionStart == 1 && length == 1) || selectionLength == length)
                    { return; }

                    e.Handled = true;
                }
                return;
            }

            // Every other printable character is handled here and never reaches the native box.
            // PressChar decides whether it changes the text, and a rejected key beeps.
            if (!PressChar(e.KeyChar))
            {
                WindowsAPI.MessageBeep(BeepType.Standard);
            }
            e.Handled = true;
        }

        /// <summary>
        /// 引发 KeyDown 事件。
        /// </summary>
        /// <param name="e">一个 KeyEventArgs，它包含事件数据。</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // A read-only or disabled box is left to the native control, as in OnKeyPress.
            if (e.Handled || !Enabled || ReadOnly)
            { return; }

            // Only Backspace and Delete are intercepted; other keys keep their native behavior.
            if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete)
            { return; }

            int selectionStart = this.SelectionStart;
            int selectionLength = this.SelectionLength;
            int length = this.TextLength;

            if (e.KeyCode == Keys.Back)
            {
                // Edge cases are left to the native box: caret at the start, the only character
                // being removed, or the whole text selected. The resulting change comes back
                // through OnTextChanged, which filters and reformats it. The first guard also
                // keeps BackChars from reading before index 0.
                if (selectionStart == 0 || (selectionStart == 1 && length == 1) || selectionLength == length)
                { return; }

                BackChars();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // The same applies to Delete: caret at the end, a one-character text with the
                // caret at 0, or all text selected. The first guard keeps DeleteChars from reading
                // past the end of the text.
                if (selectionStart == length || (selectionStart == 0 && length == 1) || selectionLength == length)
                { return; }

                DeleteChars();
                e.Handled = true;
            }
        }

        /// <summary>
        /// 引发 Control.Enter 事件。
        /// </summary>
        /// <param name="e">一个包含事件数据的 EventArgs。</param>
        protected override void OnEnter(EventArgs e)
        {
            // Set before base.OnEnter, so Enter handlers see the editing state, and so does the
            // OnGotFocus reformat that WinForms raises after Enter.
            Entered = true;
            base.OnEnter(e);
        }

        /// <summary>
        /// 引发 Control.GotFocus 事件。
        /// </summary>
        /// <param name="e">一个包含事件数据的 EventArgs。</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Focus came back because validation was cancelled, so the text and caret are left as
            // the user had them.
            if (_validatingCancel)
            {
                _validatingCancel = false;
                return;
            }

            // Needed only when separators or decimals differ between editing and display. With
            // both set to Always, the two forms match for those parts.
            if (_showDecimalPlaces != ShowDigitalKind.Always || _thousandsSeparator != ShowDigitalKind.Always)
            {
                SetText(FormatText(base.Text));
            }

            int length = base.Text.Length;
            if (length > 0)
            {
                // Applies the stored caret placement only when there is text to place it in.
                switch (_enteredSelectTextStyle)
                {
                    case EnteredSelectTextStyle.All:
                        this.SelectAll();
                        break;
                    case EnteredSelectTextStyle.Left:
                        this.Select(0, 0);
                        break;
                    case EnteredSelectTextStyle.Right:
                        this.Select(length, 0);
                        break;
                }
            }
        }

        /// <summary>
        /// 引发 Control.LostFocus 事件。
        /// </summary>
        /// <param name="e">一个包含事件数据的 EventArgs。</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// 引发 Control.Leave 事件。
        /// </summary>
        /// <param name="e">一个包含事件数据的 EventArgs。</param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// 引发 Control.Validating 事件。
        /// </summary>
        /// <param name="e">一个 CancelEventArgs，它包含事件数据。</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // Keeps focus on an invalid box when CanLostFocusOnError is false. The outcome is
            // stored for OnGotFocus.
            if (HasError && !_canLostFocusOnError)
            {
                e.Cancel = true;
            }
            _validatingCancel = e.Cancel;
        }

        /// <summary>
        /// 引发 Control.Validated 事件。
        /// </summary>
        /// <param name="e">一个包含事件数据的 EventArgs。</param>
        protected override void OnValidated(EventArgs e)
        {
            // Entered is cleared before formatting so FormatText uses the display form. For
            // example, with NoFocus separators and decimals, Number.Y 2 and a culture using '.'
            // and ',', the editing text "1234.5" becomes "1,234.50".
            Entered = false;
            SetText(FormatText(base.Text));
            // Reset here so the next ordinary focus gain reformats and places the caret again.
            _validatingCancel = false;

            base.OnValidated(e);
        }

        /// <summary>
        /// 引发 Control.MouseEnter 事件。
        /// </summary>
        /// <param name="e">一个包含事件数据的 EventArgs。</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.MouseOver = true;
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// 引发 MouseLeave 事件。
        /// </summary>
        /// <param name="e">一个 System.EventArgs，它包含事件数据。</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.MouseOver = false;
        }

        /// <summary>
        /// 引发 MouseMove 事件。
        /// </summary>
        /// <param name="e">一个 MouseEventArgs，它包含事件数据。</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 引发 MouseDown 事件。
        /// </summary>
        /// <param name="e">一个 MouseEventArgs，它包含事件数据。</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 引发 MouseUp 事件。
        /// </summary>
        /// <param name="e">一个 MouseEventArgs，它包含事件数据。</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 重写窗口过程。
        /// </summary>
        /// <param name="m">要处理的 Windows Message。</param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // The native paste never runs: PasteChars filters the clipboard text, and the
                // message is consumed here.
                case Win32WndMessage.WM_PASTE://粘贴
                    PasteChars();
                    return;
                case Win32WndMessage.WM_CUT://剪切
                    // The selection is copied and removed through DeleteChars first; the message
                    // then still goes on to the base.
                    CutChars();
                    break;
                // WM_CHAR with the character code 24 (Ctrl+X) also runs CutChars before the base
                // processing.
                case Win32WndMessage.WM_CHAR:
                    if (m.WParam.ToInt32() == 24)
                    {
                        CutChars();
                    }
                    break;
                // Copy is left unchanged to the native box.
                case Win32WndMessage.WM_COPY:
                    break;
            }

            //=============================================
            base.WndProc(ref m);

            // When the base returns 1 for a character message, the self-edit flag is cleared, so
            // the next change that did not come from SetText is filtered again by OnTextChanged.
            if ((int)m.Result == 1)
            {
                switch (m.Msg)
                {
                    case Win32WndMessage.WM_CHAR:
                        _isSettingText = false;
                        break;
                }
            }

            // The border is drawn after the base paint so it sits on top: WM_PAINT, WM_NCPAINT and
            // WM_CTLCOLOREDIT.
            if (m.Msg == Win32WndMessage.WM_PAINT || m.Msg == Win32WndMessage.WM_NCPAINT || m.Msg == Win32WndMessage.WM_CTLCOLOREDIT)
            {
                BorderColorPaint.WmBorderPaint(_borderColor, Width, Height, ref m);
            }
            //=============================================
        }

        #endregion

        #region IDataVerifiable 属性

        /// <summary>
        /// 获取或设置控件是否显示边框颜色。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示边框颜色。")]
        [DefaultValue(true)]
        public bool ShowBorderColor
        {
            get
            { return _showBorderColor; }
            set
            {
                if (_showBorderColor != value)
                {
                    _showBorderColor = value;

                    // Repaints only if the computed border color actually changes.
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取或设置控件的项目名。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件的项目名。")]
        [DefaultValue(null)]
        public string CDItemName
        {
            get
            { return _itemName; }
            set
            { _itemName = value; }
        }

        /// <summary>
        /// 获取或设置控件是否必须选中项目。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否必须选中项目。")]
        [DefaultValue(false)]
        public bool MustInput
        {
            get
            { return _mustInput; }
            set
            {
                if (_mustInput != value)
                {
                    // Switching on reformats the text first and then validates, so an empty box
                    // gets DKC_0001 at once. Switching off only stores the flag, and ValidateData
                    // then clears the error.
                    if (!_mustInput && value != false)
                    {
                        _mustInput = value;

                        SetTextValue();
                    }
                    else
                    {
                        _mustInput = value;
                    }

                    this.ValidateData();

                    if (value && _showMustInputAlert)
                    {
                        // The must-input state can change the border color, so the border is
                        // re-evaluated.
                        InvalidateBorder();
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置控件在验证输入错误时，如何提示。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件在验证输入错误时，如何提示。")]
        [DefaultValue(typeof(InputErrorAlert), "Validated")]
        public InputErrorAlert InputErrorAlert
        {
            get
            { return _errorAlert; }
            set
            {
                if (_errorAlert != value)
                {
                    _errorAlert = value;
                    // The alert mode can change the border color, so the border is re-evaluated.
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
            get
            { return _showMustInputAlert; }
            set
            {
                if (_showMustInputAlert != value)
                {
                    _showMustInputAlert = value;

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
            get
            { return _canLostFocusOnError; }
            set
            { _canLostFocusOnError = value; }
        }

        /// <summary>
        /// 获取控件校验时是否有错误。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时是否有错误。")]
        [DefaultValue(false)]
        public bool HasError
        {
            // A custom error counts even when ValidateData passes.
            get { return _hasCustomerError || _hasError; }
        }

        /// <summary>
        /// 获取控件校验时的错误编码。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        [DefaultValue(typeof(ControlErrorCode), "DKC_0000")]
        public ControlErrorCode ErrorCode
        {
            // A custom error always reports DKC_C001, hiding the validation code.
            get { return _hasCustomerError ? ControlErrorCode.DKC_C001 : _errorCode; }
        }

        /// <summary>
        /// 获取控件校验时的错误编码。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        [DefaultValue(null)]
        public string ErrorMessage
        {
            // The custom message likewise hides the validation message while a custom error is
            // set.
            get { return _hasCustomerError ? _customerErrorMessage : _errorMessage; }
        }

        #endregion
        #region IDataVerifiable 方法

        /// <summary>
        /// 设置自定义的校验错误信息。
        /// </summary>
        /// <param name="hasError">指示控件校验时是否有错误</param>
        /// <param name="errorMessage">控件错误信息</param>
        public virtual void SetCustomerError(bool hasError, string errorMessage)
        {
            // The event fires when either the flag or the message changes, so a new message alone
            // raises HasErrorChanged even if HasError stays the same.
            if (_hasCustomerError != hasError || _customerErrorMessage != errorMessage)
            {
                _hasCustomerError = hasError;
                _customerErrorMessage = errorMessage;

                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除自定义的校验错误信息。
        /// </summary>
        public virtual void ClearCustomerError()
        {
            // Passing false with a null message clears the custom part only; the validation error
            // is untouched.
            this.SetCustomerError(false, null);
        }

        /// <summary>
        /// 验证数据是否通过。
        /// </summary>
        /// <returns>True：通过，False：不通过。</returns>
        public virtual bool ValidateData()
        {
            // Only the must-input rule is checked here; digit and range limits are applied while
            // editing. Empty text with MustInput sets DKC_0001 with CDItemName as its placeholder.
            // Any other text clears the validation error and leaves a custom error in place.
            string text = base.Text;

            if (_mustInput && text.Length == 0)
            {
                SetError(true, ControlErrorCode.DKC_0001, _itemName);
                return false;
            }
            else
            {
                ClearError();
                return true;
            }
        }

        /// <summary>
        /// 清除输入的文本或选择项。
        /// </summary>
        public virtual void ClearValue()
        {
            this.Clear();
        }

        /// <summary>
        /// 设置控件的校验错误和错误信息。
        /// </summary>
        /// <param name="hasError">控件校验时是否有错误。</param>
        /// <param name="code">控件校验时的错误编码。</param>
        /// <param name="args">占位数据内容</param>
        protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
        {
            // Nothing changes unless the flag or the code differs, so a call with the same code
            // but new args keeps the old message.
            if (_hasError != hasError || _errorCode != code)
            {
                _hasError = hasError;
                _errorCode = code;

                if (args != null && args.Length > 0)
                {
                    // The description of the code is a format string whose placeholders are filled
                    // from args; ValidateData, for example, passes CDItemName.
                    _errorMessage = string.Format(code.GetDescription(true), args);
                }
                else
                {
                    _errorMessage = code.GetDescription(true);
                }

                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除控件的校验错误和错误信息。
        /// </summary>
        protected void ClearError()
        {
            // With no args, the message is the plain description of DKC_0000.
            this.SetError(false, ControlErrorCode.DKC_0000);
        }

        #endregion
        #region IDataVerifiable 事件

        /// <summary>
        /// 当 HasError 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当 HasError 属性的值更改时发生。")]
        public event EventHandler HasErrorChanged
        {
            // Handlers live in the inherited Events list under EventHasErrorChanged, which
            // OnHasErrorChanged reads.
            add { this.Events.AddHandler(EventHasErrorChanged, value); }
            remove { this.Events.RemoveHandler(EventHasErrorChanged, value); }
        }

        #endregion
        #region IAsyncControl 方法

        /// <summary>
        /// 控制同步方法与异步方法的切换。
        /// </summary>
        /// <param name="doFocus">指示是否获得焦点。</param>
        public virtual void BeginAsync(ref bool doFocus)
        {
            // If the caller wanted to focus this box and it already has focus, doFocus is cleared
            // and EndAsync restores the focus instead.
            _asyncBeginFocused = false;
            if (doFocus && this.Focused)
            {
                _asyncBeginFocused = true;
                doFocus = false;
            }

            // ReadOnly blocks editing while the async work runs; OnKeyPress, OnKeyDown, PasteChars
            // and CutChars all check it.
            _asyncBeginStatus = ReadOnly;
            ReadOnly = true;
        }

        /// <summary>
        /// 异步执行结束后，恢复原始的读写属性和输入焦点。
        /// </summary>
        public virtual void EndAsync()
        {
            // Must follow BeginAsync. It restores the stored ReadOnly and, if the box had focus
            // then, focuses it again.
            ReadOnly = _asyncBeginStatus;
            if (_asyncBeginFocused)
            {
                Focus();
            }
        }

        #endregion
        #region 控制数字输入

        /// <summary>
        /// Reformats the current text in place and returns true only if the text changed. Property
        /// setters use this after a setting changes.
        /// </summary>
        private bool SetTextValue()
        {
            return SetTextValue(base.Text);
        }

        private bool SetTextValue(string text)
        {
            // The whole text is treated as characters inserted into an empty box. RejectChars
            // strips foreign characters and keeps one leading sign if negatives are allowed and
            // one point if Number.Y > 0. "-12.5.3" thus becomes "-12.53", or "-12" with Number.Y
            // 0.
            text = RejectChars(ref text, string.Empty, 0, 0);
            // There is no CheckInputedText here. Out-of-range values are clamped by FormatText
            // rather than rejected, and the formatted text is what gets written.
            text = FormatText(text);
            return SetText(text);
        }

        /// <summary>
        /// Writes only when the text differs, under _isSettingText, so OnTextChanged raises
        /// TextChanged without filtering again. Returns whether a write happened.
        /// </summary>
        private bool SetText(string text)
        {
            if (base.Text != text)
            {
                _isSettingText = true;
                base.Text = text;
                _isSettingText = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除字符
        /// </summary>
        private void DeleteChars()
        {
            string baseText = base.Text;
            string selectedText = base.SelectedText;
            int selectionStart = this.SelectionStart;
            int selectionLength = this.SelectionLength;

            // removedText is the selection or, with no selection, the character right of the
            // caret. Callers must not call this with the caret at the end and nothing selected,
            // because Substring would fail there.
            string removedText = selectedText;
            int deleteSelectionStart = selectionStart + 1;

            if (selectionLength == 0)
            {
                removedText = baseText.Substring(selectionStart, 1);
            }

            //如果被删除是逗号
            if ("," == removedText)
            {
                // A comma is not removed; the caret just steps over it. Delete before the comma in
                // "1,234" moves the caret from 1 to 2.
                Select(deleteSelectionStart, 0);
                return;
            }
            //如果删除的不是最后的小数点
            else if (baseText.Length > 1 && _showDecimalPlaces == ShowDigitalKind.Always && "." == removedText)
            {
                Select(deleteSelectionStart, 0);
                return;
            }

            //将删除操作作用于text上。
            string text = null;
            if (selectionLength > 0)
            {
                text = baseText.Remove(selectionStart, selectionLength);
            }
            else
            {
                text = baseText.Remove(selectionStart, 1);
            }
            //消除原text里的逗号
            text = text.Replace(",", string.Empty);

            // A rejected result leaves the text unchanged, and the caret then goes to
            // deleteSelectionStart, which is still one past the original start.
            if (CheckInputedText(text))
            {
                text = FormatText(text);
                // The caret is computed from the old and the new text. For example, Delete at 0 in
                // "1,234" gives "234" with the caret at 0 (see GetDeleteSelectionStart).
                deleteSelectionStart = GetDeleteSelectionStart(baseText, selectionStart, selectionLength, removedText, text);

                if (baseText != text)
                {
                    _isSettingText = true;
                    base.Text = text;
                    _isSettingText = false;
                }
            }

            //重新设置光标。
            if (SelectionStart != deleteSelectionStart || selectionLength > 0)
            {
                // The caret is also collapsed after a selection was deleted, even when it is
                // already in place.
                Select(deleteSelectionStart, 0);
            }
        }

        /// <summary>
        /// 退格一个字符
        /// </summary>
        private void BackChars()
        {
            string baseText = base.Text;
            string selectedText = base.SelectedText;
            int selectionStart = this.SelectionStart;
            int selectionLength = this.SelectionLength;

            string removedText = selectedText;
            int backSelectionStart = selectionStart;

            if (selectionLength == 0)
            {
                // With no selection, the character left of the caret is removed; callers ensure
                // the caret is not at 0.
                backSelectionStart = selectionStart - 1;
                removedText = baseText.Substring(backSelectionStart, 1);
            }

            //如果被删除是逗号
            if ("," == removedText)
            {
                // A comma is kept and the caret only moves left past it: Backspace after the comma
                // in "1,234" moves the caret from 2 to 1.
                Select(backSelectionStart, 0);
                return;
            }
            //如果删除的不是最后的小数点
            else if (baseText.Length > 1 && _showDecimalPlaces == ShowDigitalKind.Always && "." == removedText)
            {
                // With decimals always shown the point is fixed, so the caret only moves left past
                // it.
                Select(backSelectionStart, 0);
                return;
            }

            //将删除操作作用于text上。
            string text = null;
            if (selectionLength > 0)
            {
                text = baseText.Remove(selectionStart, selectionLength);
            }
            else
            {
                text = baseText.Remove(backSelectionStart, 1);
            }
            //消除原text里的逗号
            text = text.Replace(",", string.Empty);

            // The same checks apply as in DeleteChars. When the result is rejected, the caret
            // moves one left of where it was, or to the selection start.
            if (CheckInputedText(text))
            {
                text = FormatText(text);
                // For example, Backspace at the end of "1,234" gives "123" with the caret at 3.
                backSelectionStart = GetBackSelectionStart(baseText, selectionStart, selectionLength, removedText, text);

                if (baseText != text)
                {
                    _isSettingText = true;
                    base.Text = text;
                    _isSettingText = false;
                }
            }

            //重新设置光标。
            if (SelectionStart != backSelectionStart || selectionLength > 0)
            {
                Select(backSelectionStart, 0);
            }
        }

        /// <summary>
        /// 剪切选择的字符
        /// </summary>
        private void CutChars()
        {
            if (!Enabled || ReadOnly)
            { return; }

            if (SelectionLength == 0)
            { return; }

            // The clipboard gets the selection even when DeleteChars then keeps the text, as with
            // a lone comma selected.
            Clipboard.SetText(SelectedText);
            DeleteChars();
        }

        /// <summary>
        /// 输入一个字符
        /// </summary>
        private bool PressChar(char key)
        {
            string baseText = base.Text;
            string selectedText = base.SelectedText;
            int selectionStart = this.SelectionStart;
            int selectionLength = this.SelectionLength;
            int selectionEnd = selectionStart + selectionLength;

            // Typing the character that is already selected, alone or next to a comma, only moves
            // the caret past it, so typing "5" over a selected "5" changes nothing.
            if (selectionLength == 1 && selectedText[0] == key)
            {
                Select(selectionEnd, 0);
                return true;
            }

            if (selectionLength == 2)
            {
                if ((selectedText[0] == ',' && selectedText[1] == key) || (selectedText[0] == key && selectedText[1] == ','))
                {
                    Select(selectionEnd, 0);
                    return true;
                }
            }

            // A point is refused when Number.Y is 0. With the caret right before the existing
            // point, typing '.' steps over it.
            if (key == '.')
            {
                if (_number.Y > 0)
                {
                    int point = baseText.IndexOf('.');
                    if (selectionLength == 0 && point == selectionStart)
                    {
                        Select(selectionEnd + 1, 0);
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

            string chars = key.ToString();
            // RejectChars builds the whole candidate: it removes the selection, inserts the key at
            // the caret of the comma-formatted text and then strips the commas. For example, '5'
            // at the end of "1,234" gives "12345".
            string text = RejectChars(ref chars, baseText, selectionStart, selectionLength);

            // The candidate is checked before formatting, so digit and range limits reject the key
            // instead of clamping it.
            if (CheckInputedText(text))
            {
                text = FormatText(text);
                // In the example above, FormatText gives "12,345" and the caret lands at 6, the
                // end.
                selectionEnd = GetKeySelectionStart(baseText, selectionStart, selectionLength, selectedText, text, chars);

                if (baseText != text)
                {
                    _isSettingText = true;
                    base.Text = text;
                    _isSettingText = false;
                }

                //重新设置光标。
                if (SelectionStart != selectionEnd || selectionLength > 0)
                {
                    Select(selectionEnd, 0);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 粘贴字符
        /// </summary>
        private void PasteChars()
        {
            if (!Enabled || ReadOnly)
            { return; }

            // Unicode text is preferred and plain text is the fallback. A clipboard with neither
            // is ignored without a beep.
            object dataObject = Clipboard.GetDataObject().GetData(DataFormats.UnicodeText);
            if (dataObject == null)
            {
                dataObject = Clipboard.GetDataObject().GetData(DataFormats.Text);
                if (dataObject == null)
                { return; }
            }

            // Any rejection, including a cancelled TextPaste, beeps.
            if (!PasteChars(dataObject.ToString()))
            {
                WindowsAPI.MessageBeep(BeepType.Standard);
            }
        }

        /// <summary>
        /// 粘贴字符
        /// </summary>
        /// <param name="chars">字符</param>
        private bool PasteChars(string chars)
        {
            if (string.IsNullOrEmpty(chars))
            { return false; }

            string baseText = base.Text;
            string selectedText = base.SelectedText;
            int selectionStart = this.SelectionStart;
            int selectionLength = this.SelectionLength;
            int selectionEnd = selectionStart + selectionLength;

            if (selectionLength > 0)
            {
                // Pasting what is already selected, ignoring commas, only moves the caret to the
                // end of the selection.
                if (selectedText == chars || selectedText.Replace(",", string.Empty) == chars.Replace(",", string.Empty))
                {
                    Select(selectionEnd, 0);
                    return true;
                }
            }

            // chars is filtered in place by RejectChars, so TextPaste receives the filtered
            // characters, not the raw clipboard text.
            string text = RejectChars(ref chars, baseText, selectionStart, selectionLength);

            if (CheckInputedText(text))
            {
                text = FormatText(text);
                // Raised only after the paste has passed the checks and been formatted, and before
                // the text is written. A cancel returns false, which makes PasteChars() beep.
                TextPasteEventArgs e = new TextPasteEventArgs(chars);
                OnPaste(e);
                if (e.Cancel)
                { return false; }

                selectionEnd = GetKeySelectionStart(baseText, selectionStart, selectionLength, selectedText, text, chars);

                if (baseText != text)
                {
                    _isSettingText = true;
                    base.Text = text;
                    _isSettingText = false;
                }
                //重新设置光标。
                if (SelectionStart != selectionEnd || selectionLength > 0)
                {
                    Select(selectionEnd, 0);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取删除字符后的光标位置
        /// </summary>
        private int GetDeleteSelectionStart(string baseText, int selectionStart, int selectionLength, string removedText, string text)
        {
            // Keeps the caret's distance from a fixed point, either the end of the integer part or
            // the end of the text. It then corrects for commas the reformat added or removed.
            int deleteSelectionStart = selectionStart;

            // Around a sign, or with a lone "-" or "." on either side, the caret stays where the
            // deletion started.
            if ("-" == removedText)
            {
                return deleteSelectionStart;
            }
            if ("-" == text)
            {
                return deleteSelectionStart;
            }

            if ("." == text)
            {
                return deleteSelectionStart;
            }
            if ("." == baseText)
            {
                return deleteSelectionStart;
            }

            int baseLength = baseText.Length;
            int length = text.Length;

            int basePoint = baseText.IndexOf('.');
            int point = text.IndexOf('.');

            if (selectionLength == 0)
            {
                if (selectionStart == baseLength)
                {
                    return selectionStart;//最后面的数字被删除，什么处理都不做。
                }
                int temp = selectionStart + 1;
                // Caret in the integer part: the number of characters right of the removed one is
                // kept. i counts the old characters from there to the point or end; a multiple of
                // 4 means a comma vanished, so the caret moves one right. For "1,234" with Delete
                // at 0: 3 − (5 − 1) = −1, i = 4, so the caret ends at 0.
                if (basePoint < 0 || selectionStart < basePoint)
                {
                    deleteSelectionStart = length - (baseLength - temp);
                    int i = basePoint < 0 ? baseLength - temp : basePoint - temp;
                    if (i > 0 && i % 4 == 0)
                    {
                        deleteSelectionStart++;
                    }
                }
                else if (selectionStart == basePoint)
                {
                    // Deleting the point itself joins the decimal digits to the integer part. i
                    // counts them plus one comma per three when separators show; for example, 3
                    // decimals give i = 4, and the caret moves one further right.
                    int i = baseLength - temp;
                    if (i > 0)
                    {
                        if (_thousandsSeparator == ShowDigitalKind.Always || (_thousandsSeparator == ShowDigitalKind.NoFocus && !_entered))
                        {
                            i += i / 3;
                        }
                    }
                    deleteSelectionStart = length - i;
                    if (i % 4 == 0)
                    {
                        deleteSelectionStart++;
                    }
                }
                else
                {
                    //最后小数点之后的删除，不移动光标。
                    if (baseText != text)
                    {
                        // Deletion in the decimals keeps the caret if the text changed. If
                        // formatting padded the digit back, the caret moves past it: in "1.50"
                        // with Number.Y 2 and decimals Always, Delete on the last 0 yields "1.50"
                        // again and the caret goes to 4.
                        deleteSelectionStart = selectionStart;
                    }
                    else
                    {
                        deleteSelectionStart++;
                    }
                }
            }
            else
            {
                // The selection cases work the same way, using the selection end as the reference.
                int selectionEnd = selectionStart + selectionLength;
                if (basePoint < 0 || selectionEnd <= basePoint)
                {
                    deleteSelectionStart = length - (baseLength - selectionEnd);
                    int i = basePoint < 0 ? baseLength - selectionEnd : basePoint - selectionEnd;
                    if (i > 0 && i % 4 == 0)
                    {
                        deleteSelectionStart++;
                    }
                }
                else if (selectionStart <= basePoint && basePoint < selectionEnd)
                {
                    // For a selection spanning the point, the digits right of the selection are
                    // counted with their commas. When the result still has a point, the caret
                    // lands at point − i.
                    int i = baseLength - selectionEnd;
                    if (_thousandsSeparator == ShowDigitalKind.Always || (_thousandsSeparator == ShowDigitalKind.NoFocus && !_entered))
                    {
                        i += i / 3;
                    }
                    if (point > -1)
                    {
                        deleteSelectionStart = length - i - (length - point);
                    }
                    else
                    {
                        deleteSelectionStart = length - i;
                    }
                    if (i % 4 == 0)
                    {
                        deleteSelectionStart++;
                    }
                }
                else
                {
                    // For a selection inside the decimals, the caret goes to the selection start
                    // if the text changed, otherwise to its end.
                    if (baseText != text)
                    {
                        deleteSelectionStart = selectionStart;
                    }
                    else
                    {
                        deleteSelectionStart = selectionStart + selectionLength;
                    }
                }
            }

            return deleteSelectionStart;
        }

        /// <summary>
        /// 获取退格后的光标位置
        /// </summary>
        private int GetBackSelectionStart(string baseText, int selectionStart, int selectionLength, string removedText, string text)
        {
            // Default: one left of the caret. The early returns use the selection start instead
            // when a selection is removed.
            int backSelectionStart = selectionStart - 1;
            if ("-" == removedText)
            {
                return selectionLength > 0 ? selectionStart : backSelectionStart;
            }
            if ("-" == text)
            {
                return selectionLength > 0 ? selectionStart : backSelectionStart;
            }

            if ("." == text)
            {
                return selectionLength > 0 ? selectionStart : backSelectionStart;
            }
            if ("." == baseText)
            {
                return selectionLength > 0 ? selectionStart : backSelectionStart;
            }

            int baseLength = baseText.Length;
            int length = text.Length;

            int basePoint = baseText.IndexOf('.');
            int point = text.IndexOf('.');

            if (selectionLength == 0)
            {
                if (selectionStart == 0)
                {
                    return 0;//最前面的字符被退格，什么不都不做。
                }
                // Caret in the integer part or right before the point: the distance to the end is
                // kept. Only removing the first digit (caret at 1, or 2 after a sign) can drop the
                // leading comma. Then i is the old count to the point or end, and a multiple of 4
                // moves the caret right: "1,234" with caret 1 gives 3 − 4 = −1, i = 4, caret 0.
                if (basePoint < 0 || selectionStart <= basePoint)
                {//没有小数点或者选择位置在小数点之前执行的操作
                    backSelectionStart = length - (baseLength - selectionStart);
                    int i = 1;
                    if (text.StartsWith("-")) //处理是否有负号
                    {
                        i++;
                    }
                    if (selectionStart == i)//处理开头
                    {
                        i = basePoint < 0 ? baseLength - selectionStart : basePoint - selectionStart;
                        if (i > 0 && i % 4 == 0)
                        {
                            backSelectionStart++;
                        }
                    }
                }
                else if (selectionStart == basePoint + 1)
                {
                    // Caret right after the point, so Backspace removes the point. The decimals
                    // join the integer part, and i counts them with their commas.
                    int i = baseLength - selectionStart;
                    if (i > 0)
                    {
                        if (_thousandsSeparator == ShowDigitalKind.Always || (_thousandsSeparator == ShowDigitalKind.NoFocus && !_entered))
                        {
                            i += i / 3;
                        }
                    }
                    backSelectionStart = length - i;
                }
                else
                {
                    //最后小数点之后的退格，光标移动一位。
                    backSelectionStart = selectionStart - 1;
                }
            }
            else
            {
                int selectionEnd = selectionStart + selectionLength;
                if (basePoint < 0 || selectionEnd <= basePoint)
                {
                    // A selection before the point keeps the distance from its end to the end of
                    // the text. It gets the same leading-comma correction when the selection
                    // starts at the first digit.
                    backSelectionStart = length - (baseLength - selectionEnd);
                    int i = 0;
                    if (text.StartsWith("-")) //处理是否有负号
                    {
                        i++;
                    }
                    if (selectionStart == i)//处理开头
                    {
                        i = basePoint < 0 ? baseLength - selectionEnd : basePoint - selectionEnd;
                        if (i > 0 && i % 4 == 0)
                        {
                            backSelectionStart++;
                        }
                    }
                    else if (removedText.EndsWith(","))//处理由逗号引起的退格
                    {
                        // When the removed selection ended with a comma, the caret moves one
                        // further left.
                        backSelectionStart--;
                    }
                }
                else if (selectionStart <= basePoint && basePoint < selectionEnd)
                {
                    // As in GetDeleteSelectionStart, a selection spanning the point puts the caret
                    // at point − i when a point remains.
                    int i = baseLength - selectionEnd;
                    if (i > 0)
                    {
                        if (_thousandsSeparator == ShowDigitalKind.Always || (_thousandsSeparator == ShowDigitalKind.NoFocus && !_entered))
                        {
                            i += i / 3;
                        }
                    }
                    if (point > -1)
                    {
                        backSelectionStart = length - i - (length - point);
                    }
                    else
                    {
                        backSelectionStart = length - i;
                    }
                }
                else
                {
                    //小数点之后的选择被退格，光标停在选择开始处。
                    backSelectionStart = selectionStart;
                }
            }

            return backSelectionStart;
        }

        /// <summary>
        /// 获取按下或粘贴字符后的光标位置
        /// </summary>
        private int GetKeySelectionStart(string baseText, int selectionStart, int selectionLength, string removedText, string text, string chars)
        {
            // Default: right after one inserted character.
            int keySelectionStart = selectionStart + 1;

            // A sign or a lone point puts the caret after it, and the pair "-." puts it after
            // both.
            if ("-" == chars)
            {
                return keySelectionStart;
            }
            if ("." == text)
            {
                return keySelectionStart;
            }

            if (REJECT_CHARS_NP == chars)
            {
                return keySelectionStart + 1;
            }

            int baseLength = baseText.Length;
            int length = text.Length;
            int insertLength = chars.Length;

            int basePoint = baseText.IndexOf('.');
            int point = text.IndexOf('.');
            int insertPoint = chars.IndexOf('.');

            // First entry into an empty or fully selected box. Without a point the caret goes to
            // the end; if formatting added decimals, it stops before the point; after a pasted
            // point, it stops after the pasted decimals. Typing "5" with Number.Y 2 and decimals
            // Always gives "5.00" and caret 1; pasting "3.1" gives "3.10" and caret 1 + 3 − 1 = 3.
            if (baseLength == 0 || baseLength == selectionLength)
            {//第一次输入
                if (point < 0)
                {
                    return length;//没有小数位，无小数点。
                }
                else if (insertPoint < 0)
                {
                    return point;//小数位非只有逗号，无小数点。
                }
                else if (insertPoint > -1)
                {
                    return point + insertLength - insertPoint;//有小数点，需加上小数插入文本长度。
                }
            }
            else
            {
                if (selectionLength == 0)
                {
                    // Input without a point and no selection moves relative to the end or the
                    // point. Input containing a point is placed after its decimals, point +
                    // inserted length − index of the inserted point.
                    if (insertPoint < 0)
                    {
                        if (basePoint < 0 || selectionStart <= basePoint)
                        {
                            //在有小数点或小数位之前输入
                            if (basePoint < 0 && point >= 0)
                            {
                                // The old text had no point but the new one does because
                                // formatting added decimals, so the caret is placed at the point.
                                keySelectionStart = point;
                            }
                            else
                            {
                                keySelectionStart = length - (baseLength - selectionStart);
                                if (basePoint == baseLength - 1 && point != length - 1)
                                {//首次输入小数点
                                    // The old text ended with a point and the new one does not, so
                                    // the caret is placed relative to the new point instead of the
                                    // end.
                                    keySelectionStart = keySelectionStart - length + point + 1;
                                }
                                else
                                {
                                    // Otherwise the caret keeps its distance from the end and
                                    // moves one more right when a comma group was added (i a
                                    // multiple of 4).
                                    int i = basePoint < 0 ? baseLength - selectionStart : basePoint - selectionStart;
                                    if (i > 0 && i % 4 == 0) //增加逗号位,光标后移一位
                                    {
                                        keySelectionStart++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //在小数点之后面输入
                            keySelectionStart = selectionStart + insertLength;
                        }
                    }
                    else
                    {
                        //否则（说明是第一次输入小数位）
                        keySelectionStart = point + insertLength - insertPoint;
                    }
                }
                else
                {
                    int selectionEnd = selectionStart + selectionLength;
                    if (insertPoint < 0)
                    {
                        if (basePoint < 0 || selectionEnd <= basePoint)
                        {//在没有小数点或该位置在小数点以前输入
                            // A selection before the point is replaced the same way, measured from
                            // the selection end.
                            keySelectionStart = length - (baseLength - selectionEnd);
                            if (basePoint == baseLength - 1 && point != length - 1)
                            {//首次输入小数点
                                keySelectionStart = keySelectionStart - length + point + 1;
                            }
                            else
                            {
                                int i = basePoint < 0 ? baseLength - selectionStart : basePoint - selectionStart;
                                if (i > 0 && i % 4 == 0) //增加逗号位,光标后移一位
                                {
                                    keySelectionStart++;
                                }
                            }
                        }
                        else if (selectionStart > basePoint)
                        {//在小数点之后输入
                            //原光标位置后移。
                            keySelectionStart = selectionStart + insertLength;
                        }
                        else
                        {
                            //原光标位置后移，粘贴处理。
                            int i = baseLength - selectionEnd;
                            // A selection spanning the point replaced by text without a point: the
                            // decimals after the selection are counted with commas, and the caret
                            // lands at point − i, one further right when i is a multiple of 4.
                            if (_thousandsSeparator == ShowDigitalKind.Always || (_thousandsSeparator == ShowDigitalKind.NoFocus && !_entered))
                            {
                                i += i / 3;
                            }
                            if (point > -1)
                            {
                                keySelectionStart = length - i - (length - point);
                            }
                            else
                            {
                                keySelectionStart = length - i;
                            }
                            if (i % 4 == 0)
                            {
                                keySelectionStart++;
                            }
                        }
                    }
                    else
                    {
                        //首次输入小数位
                        keySelectionStart = point + insertLength - insertPoint;
                    }
                }
            }

            return keySelectionStart;
        }

        /// <summary>
        /// Builds a .NET custom format from Number.Y, the separator and decimal kinds, and
        /// _entered. hasNegatve says whether the typed text began with '-'; hasPoint and
        /// pointLength come from FormatText.
        /// </summary>
        private string ToText(decimal value, bool hasNegatve, int hasPoint, int pointLength)
        {
            string formatPoint = null;//小数格式
            if (_number.Y > 0)
            {
                // Fixed decimals pad to Number.Y places when the kind is Always, or NoFocus
                // outside editing; Y 2 gives ".00".
                if (_showDecimalPlaces == ShowDigitalKind.Always || (_showDecimalPlaces == ShowDigitalKind.NoFocus && !_entered))
                {
                    formatPoint = ".".PadRight(_number.Y + 1, '0');
                }
                else if (_entered)
                {
                    // While editing with another kind, the places the user typed are kept, capped
                    // at Y under the Decimal limit, so "1.5" stays "1.5" instead of "1.50".
                    if ((_limitInputKind & LimitInputKind.Decimal) == LimitInputKind.Decimal)
                    {
                        pointLength = Math.Min(pointLength, _number.Y);
                    }
                    formatPoint = ".".PadRight(pointLength + 1, '0');
                }
                else
                {
                    // Outside editing with another kind, '#' places drop trailing zeros, so 1.50
                    // shows as "1.5".
                    formatPoint = ".".PadRight(_number.Y + 1, '#');
                }
            }

            string format = null;
            if (_thousandsSeparator == ShowDigitalKind.Always || (_thousandsSeparator == ShowDigitalKind.NoFocus && !_entered))
            {
                // The last integer place is '0', so a zero integer part prints as "0". The
                // exception is editing a text that began with the point (hasPoint −1), where '#'
                // keeps ".3" as typed instead of "0.3".
                format = COMMA_HAS + ((!_entered || hasPoint != -1) ? "0" : "#") + formatPoint;
            }
            else
            {
                format = COMMA_NOT + ((!_entered || hasPoint != -1) ? "0" : "#") + formatPoint;
            }
            string text = value.ToString(format, CultureInfo.CurrentCulture);

            // A point typed last ("12.") is kept even where the format would drop it.
            if (hasPoint == -2 && text.IndexOf('.') < 0)
            {
                text += ".";
            }

            // When the value is not below zero but the text began with '-', the sign is put back
            // in front, so a typed sign survives on a zero value.
            return (value < 0 || !hasNegatve) ? text : "-" + text;
        }

        /// <summary>
        /// Decides whether a comma-free candidate may become the text. The partial entries "", ".",
        /// "-" and "-." pass; a point needs Number.Y &gt; 0 and a sign needs an effective minimum
        /// below 0. Anything that does not parse as a decimal fails.
        /// </summary>
        private bool CheckInputedText(string text)
        {
            if (text.Length == 0)
            {
                return true;
            }
            else if (text.Length == 1)
            {
                char c = text[0];
                if ('.' == c)
                {
                    return _number.Y > 0;
                }
                else if ('-' == c)
                {
                    return _minNumberValue < 0;
                }
            }

            if (text == REJECT_CHARS_NP)
            {
                return true;
            }

            decimal value = 0;
            if (!decimal.TryParse(text, out value))
            {
                return false;
            }

            //判断小数位数和整数位数限制
            int point = text.IndexOf(".");

            if (point > -1)
            {
                if (_number.Y == 0)  //不包括小数位
                {
                    return false;
                }
                // Digits are counted on the parsed value re-rendered with trailing zeros trimmed.
                // "123.450" counts as 3 integer and 2 decimal digits, so it passes X 3, Y 2.
                text = value.ToString();
                point = text.IndexOf(".");
                if (point > -1)
                {
                    text = text.TrimEnd('0');
                }
                else
                {
                    // "123." re-renders as "123": every digit is an integer digit and no decimal
                    // is counted.
                    point = text.Length;
                }
                if (_number.X > 0 && (_limitInputKind & LimitInputKind.Integer) == LimitInputKind.Integer)
                {
                    int i = 0;
                    // A leading sign is not counted as an integer digit.
                    if (text[0] == '-')
                        i = 1;
                    if (point - i > _number.X)
                    {
                        return false;
                    }
                }
                if (_number.Y > 0 && (_limitInputKind & LimitInputKind.Decimal) == LimitInputKind.Decimal && text.Length - point - 1 > _number.Y)
                {
                    return false;
                }
            }
            else if (_number.X > 0 && (_limitInputKind & LimitInputKind.Integer) == LimitInputKind.Integer)
            {
                // Text without a point: "-12345" counts 5 digits and is rejected when X is 4 and
                // the Integer flag is set.
                int i = 0;
                if (text[0] == '-')
                    i = 1;
                if (text.Length - i > _number.X)
                {
                    return false;
                }
            }

            // Bounds and the negative rule are enforced only under the Range flag; otherwise
            // FormatText clamps later.
            if ((_limitInputKind & LimitInputKind.Range) == LimitInputKind.Range)
            {
                if (value > _maxNumberValue)
                {
                    return false;
                }
                if (value < _minNumberValue)
                {
                    return false;
                }
                //判断正负值限制
                if (!_allowNegative && value < 0)
                {
                    return false;
                }
            }

            return true;
        }

        private decimal CheckDataValue(decimal value)
        {
            // Clamps to the effective bounds: with a maximum of 100, 150 becomes 100, and a value
            // inside the bounds is returned unchanged.
            if (value > _maxNumberValue)
            {
                value = _maxNumberValue;
            }
            if (value < _minNumberValue)
            {
                value = _minNumberValue;
            }

            return value;
        }

        private string RejectChars(ref string chars, string text, int selectionStart = 0, int selectionLength = 0)
        {
            //增加选择文本对业务的控制。
            if (selectionLength > 0)
            {
                // The selection is removed from the displayed text, commas included, so
                // selectionStart stays a valid insertion index.
                text = text.Remove(selectionStart, selectionLength);
            }

            //只取已定义的数字字符。
            if (string.IsNullOrEmpty(chars))
            {
                chars = string.Empty;
            }
            else
            {
                // chars is replaced by its filtered form, which the caller sees through ref.
                chars = System.Text.RegularExpressions.Regex.Replace(chars, REJECT_CHARS_ALL, string.Empty);
            }

            if (chars.Length > 0)
            {
                // A sign is allowed only at position 0, when negatives are on and the text has no
                // sign yet.
                bool isNoneg = selectionStart > 0 || !_allowNegative;
                bool isInt = _number.Y == 0;
                if (text.Length > 0)
                {
                    isNoneg = isNoneg || text[0] == '-';
                    // A point, together with everything after it in chars, is dropped when
                    // Number.Y is 0 or the text already has one.
                    isInt = isInt || text.Contains(".");
                }

                bool isNeg = chars[0] == '-';
                // All minus signs are removed here; only a leading one is put back below.
                chars = chars.Replace("-", string.Empty);

                if (isInt)
                {
                    int point = chars.IndexOf(".");
                    if (point > -1)
                    {
                        chars = chars.Remove(point);//没有小数位或者小数位已存在
                    }
                }

                if (!isNoneg)
                {
                    if (isNeg) //当允许输入负数或没有输入负号时使用
                    {
                        // The sign goes back in front, so "-5" pasted before "3" gives "-53".
                        chars = '-' + chars;
                    }
                }

                if (!isInt) //当允许输入小数位且未输入小数点时使用
                {
                    // Extra points after the first are removed and their digits kept: "1.2.3"
                    // becomes "1.23".
                    string[] sr = chars.Split('.');
                    if (sr.Length > 2)
                    {
                        chars = string.Join(".", sr, 0, 2) + string.Join(string.Empty, sr, 2, sr.Length - 2);
                    }
                }
            }

            //生成待验证的数据
            if (text.Length > 0 && chars.Length > 0)
            {
                // With an empty target, the filtered chars become the text; with empty chars, the
                // text is left as it is. Commas are stripped at the end.
                text = text.Insert(selectionStart, chars);
            }
            else if (text.Length == 0)
            {
                text = chars;
            }

            return text.Replace(",", string.Empty);
        }

        private string FormatText(string text)
        {
            // Turns a comma-free candidate into display text and sets _dataValue on the way: null
            // for empty text.
            if (string.IsNullOrEmpty(text))
            {
                _dataValue = null;
                return string.Empty;
            }

            switch (text)
            {
                case "-":
                case ".":
                case REJECT_CHARS_NP:
                    _dataValue = 0;
                    // While editing, a partial entry is shown as typed and counts as 0. Otherwise
                    // it is shown as zero, for example "0.00" with Number.Y 2 and decimals Always.
                    if (_entered)
                        return text;
                    // With Number.Y 0 there is no decimal part, so it is "0" alone.
                    if (_number.Y > 0 && (_showDecimalPlaces == ShowDigitalKind.Always || _showDecimalPlaces == ShowDigitalKind.NoFocus))
                    {
                        string sb = "0";
                        string d = ".";
                        return sb + d.PadRight(this.Number.Y + 1, '0');
                    }
                    return "0";
            }

            decimal value = 0;
            // Unparsable text is returned unchanged, with no value.
            if (!decimal.TryParse(text, out value))
            {
                _dataValue = null;
                return text;
            }

            bool isNeg = text[0] == '-';
            //hasPoint = -1 等于0，不输入小数点
            //		   -2 等于0.
            //		   -3 等于.3
            //		   2  等于0.3
            int hasPoint = 0;
            int hasPointLength = 0; //此两变量用于计算新加入的字符位置。
            int point = text.IndexOf('.');
            if (point > -1)
            {
                hasPointLength = text.Length - point - 1;
                // A leading point (".3" or "-.3") is flagged −1 and a trailing point ("12.") −2.
                // hasPointLength counts the typed decimals for ToText.
                if (point == 0 || (isNeg && point == 1))
                {
                    hasPoint = -1;//处理小数点为首位。
                }
                else if (hasPointLength == 0)
                {
                    hasPoint = -2;
                }
            }
            // The value is clamped before formatting, so the shown text matches _dataValue.
            _dataValue = CheckDataValue(value);

            return ToText(_dataValue.Value, isNeg, hasPoint, hasPointLength);
        }

        /// <summary>
        /// 根据数字精度，对极限最大和最小键入数值进行处理。
        /// </summary>
        private bool SetDNumberValue()
        {
            // With X digits allowed, the bounds are Number.ToDecimal() and its negation, or 0 when
            // negatives are off. With X 0, only the sign rule applies.
            if (_number.X > 0)
            {
                _maxDNumberValue = _number.ToDecimal();
                _minDNumberValue = _allowNegative ? 0 - _maxDNumberValue : 0;
            }
            else
            {
                _maxDNumberValue = decimal.MaxValue;
                _minDNumberValue = _allowNegative ? decimal.MinValue : 0;
            }

            return SetMaxOrMinValue();
        }

        /// <summary>
        /// Returns whether either effective bound changed, which callers use to decide whether to
        /// reformat.
        /// </summary>
        private bool SetMaxOrMinValue()
        {
            bool isChanged = false;

            // For example, a MaxValue of 500 with a Number-derived maximum of 99 gives 99.
            decimal value = Math.Min(_maxValue, _maxDNumberValue);
            if (_maxNumberValue != value)
            {
                isChanged = true;
                _maxNumberValue = value;
            }
            value = Math.Max(_minValue, _minDNumberValue);
            if (_minNumberValue != value)
            {
                isChanged = true;
                _minNumberValue = value;
            }

            return isChanged;
        }

        /// <summary>
        /// 设置控件边框颜色。
        /// </summary>
        private void InvalidateBorder()
        {
            // BorderColorPaint chooses the color from this control plus the entered and mouse-over
            // flags, and a repaint follows only on change.
            Color? borderColor = BorderColorPaint.GetBorderColor(this, _entered, _mouseOver);
            if (borderColor != _borderColor)
            {
                _borderColor = borderColor;

                // The parent's area under the control is invalidated, children included, so the
                // border is redrawn along with the box. Without a parent, only the control is
                // invalidated.
                if (this.Parent != null)
                {
                    this.Parent.Invalidate(this.Bounds, true);
                }
                else
                {
                    this.Invalidate();
                }
            }
        }

        #endregion
        #endregion
    }
}
