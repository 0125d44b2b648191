/*
 * A CheckedListBox that raises an ItemChecked event after a check has really changed, can require
 * at least one checked item (MustInput) or allow only one (SimpleChecked), keeps validation error
 * state and paints a border whose colour follows focus, mouse and error state. Check changes from
 * a click (WmReflectCommand), the space key (OnKeyPress) and code (the hidden SetItemChecked and
 * SetItemCheckState) are found by comparing the item's state before and after the base handling,
 * then CheckOnItemChecked runs and ItemChecked is raised. OnItemCheck enforces the must and single
 * rules while a change is pending, and ResetMustOrSimpleChecked re-applies them when the rules or
 * the data binding change. Validation state feeds HasError, raises HasErrorChanged and, through
 * InvalidateBorder, sets the colour that WndProc draws after paint messages. BeginAsync and
 * EndAsync disable the control and later restore it.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls
{
    [DefaultEvent("ItemChecked")]
    [DefaultProperty("Items")]
    [ToolboxBitmap(typeof(CheckedListBox))]
    [LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "SelectedValue")]
    [DefaultBindingProperty("SelectedValue")]
    public class CklCheckedListBox : CheckedListBox, IDataVerifiable, IMustInput, IDKControl, IAsyncControl
    {
        #region 变量

        /// <summary>
        /// Keys into the inherited Events handler list; the ItemChecked and HasErrorChanged
        /// accessors store delegates under them, and OnItemChecked and OnHasErrorChanged look them
        /// up by the same key.
        /// </summary>
        private static readonly object EventItemChecked = new object();
        private static readonly object EventHasErrorChanged = new object();

        /// <summary>
        /// Listbox notification codes that WmReflectCommand reads from the high word of the
        /// reflected command's wParam.
        /// </summary>
        private const int LBN_SELCHANGE = 0x0001;
        private const int LBN_DBLCLK = 0x0002;

        /// <summary>
        /// Messages after which WndProc draws the custom border over the default painting.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private const int WM_NCPAINT = 0x0085;
        private const int WM_CTLCOLOREDIT = 0x0133;

        /// <summary>
        /// Set on Enter and cleared only on Validated, not on Leave; it is one of the inputs to the
        /// border colour.
        /// </summary>
        private bool _entered;
        private bool _mouseOver;
        /// <summary>
        /// When true, OnItemCheck and ResetMustOrSimpleChecked keep at most one item checked.
        /// </summary>
        private bool _simpleChecked;//是否单项选中

        /// <summary>
        /// Re-entry guards for OnItemCheck: _isMustChecking makes nested calls return at once, and
        /// _isSimpleChecking lets the unchecks issued while enforcing single checking pass to the
        /// base handler without the rules being applied again.
        /// </summary>
        private bool _isMustChecking;
        private bool _isSimpleChecking;

        #region IDataVerifiable

        /// <summary>
        /// Validation state: _hasError, _errorCode and _errorMessage come from SetError, the
        /// customer fields from SetCustomerError, and a customer error takes precedence in
        /// HasError, ErrorCode and ErrorMessage.
        /// </summary>
        private string _itemName;
        private bool _mustInput;
        private bool _hasError;
        private bool _hasCustomerError;
        private ControlErrorCode _errorCode;
        private string _errorMessage;
        private string _customerErrorMessage;

        #endregion

        #region IAsyncControl  实现异步

        /// <summary>
        /// Saved by BeginAsync and used by EndAsync: the Enabled value before disabling, and
        /// whether focus must be given back.
        /// </summary>
        private bool _asyncBeginStatus;
        private bool _asyncBeginFocused;
        #endregion

        #endregion

        #region 构造

        public CklCheckedListBox()
        {
            // With this on, a single click toggles the check, so the before and after comparison
            // in WmReflectCommand sees a change on the first click.
            base.CheckOnClick = true;
            
            this.FormattingEnabled = false; 
            // Flat check boxes; GetItemsCheckState only scans for Indeterminate items when
            // ThreeDCheckBoxes is on.
            base.ThreeDCheckBoxes = false;//选项为true时，无效
            
            CommonSetting.InitControls(this);
        }
        #endregion

        #region IDKControl 熟悉

        /// <summary>
        /// Colour WndProc paints the border with; InvalidateBorder refreshes it and repaints only
        /// when the newly computed value differs.
        /// </summary>
        private Color? _borderColor = null;

        /// <summary>
        /// Checked count last seen by CheckOnItemChecked; starting at -1 makes the first call do
        /// its work, since no real count is negative.
        /// </summary>
        private int _inputCount = -1;

        #endregion
        #region 属性

        #region 重写CheckedListBox
        



        /// <summary>
        /// 获取选中的文本。
        /// </summary>
        [Description("获取选中的文本。")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public string[] CheckedTexts
        {
            get
            {
                // A new array on each read, built from CheckedItems, so later check changes do not
                // alter it.
                List<string> vs = GetCheckedItemTexts();
                return vs.ToArray();
            }
        }


        /// <summary>
        /// 获取选中的值。
        /// </summary>
        [Description("获取选中的值。")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public object[] CheckedValues
        {
            get
            {
                // Values come from GetItemValue, so without a data source every entry is null.
                var vs = GetCheckedItemValues();
                return vs.ToArray();
            }
        }


        /// <summary>
        /// 获取选中项的文本表示形式，用【,】隔开。
        /// </summary>
        [Description("获取选中项的文本表示形式，用【,】隔开。")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public string CheckedText
        {
            get
            {
                List<string> items = GetCheckedItemTexts();
                // Texts are joined with a comma and a space, unlike CheckedValue, which uses a
                // bare comma.
                return string.Join(", ", items.ToArray());
            }
        }

        /// <summary>
        /// 获取选中项的值，用【,】隔开。
        /// </summary>
        [Description("获取选中项的值，用【,】隔开。")]
        [Category("CustomerEx")]
        [DefaultValue(null)]
        public string CheckedValue
        {
            get
            {
                // Null values are kept as null entries, which string.Join writes as empty: values
                // 1, null, 3 give "1,,3".
                List<object> values = GetCheckedItemValues();
                List<string> texts = new List<String>();
                foreach (object value in values)
                {
                    if (value == null) texts.Add(null);
                    else texts.Add(value.ToString());
                }
                return string.Join(",", texts.ToArray());
            }
        }

        /// <summary>
        /// 获取或设置控件是否单项选中。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置控件是否单项选中。")]
        [DefaultValue(false)]
        public bool SimpleChecked
        {
            get
            {
                return this._simpleChecked;
            }
            set
            {
                // Turning single checking on trims existing checks to one at once; turning it off
                // leaves the current checks unchanged.
                if (this._simpleChecked != value)
                {
                    this._simpleChecked = value;
                    this.ResetMustOrSimpleChecked();
                }
            }
        }

        /// <summary>
        /// 获取一个值，该值指示该控件是否具有焦点。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool Entered
        {
            get
            {
                return this._entered;
            }
            protected set
            {
                // Only a real change recomputes the border; OnEnter and OnValidated drive this
                // flag.
                if (this._entered != value)
                {
                    this._entered = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取一个值，该值指示鼠标是否位于控件上方。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool MouseOver
        {
            get
            {
                return this._mouseOver;
            }
            protected set
            {
                // Only a real change recomputes the border; OnMouseEnter and OnMouseLeave drive
                // this flag.
                if (this._mouseOver != value)
                {
                    this._mouseOver = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示用户是否可以通过单击某项更改检查该项的状态。
        /// </summary>
        [DefaultValue(true)]
        public new bool CheckOnClick
        {
            get
            {
                return base.CheckOnClick;
            }
            set
            {
                base.CheckOnClick = value;
            }
        }


        /// <summary>
        /// 获取或设置控件的数据源。
        /// </summary>
        [DefaultValue(null)]
        [Browsable(true)]
        [Category("CustomerEx")]
        [Description("获取或设置控件的数据源。")]
        public new object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                // The current DisplayMember is saved and assigned back after the base assignment,
                // so the member in effect afterwards is the one held before; the selection is then
                // cleared.
                string bkMember = this.DisplayMember;
                base.DataSource = value;
                this.DisplayMember = bkMember;
                this.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// 获取或设置一个字符串，该字符串指定要显示其内容的列表框中所含对象的属性。
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        [Category("CustomerEx")]
        [Description("获取或设置一个字符串，该字符串指定要显示其内容的列表框中所含对象的属性。")]
        public new string DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                base.DisplayMember = value;
            }
        }

        /// <summary>
        /// 获取或设置一个字符串，该字符串指定要从中取值的数据源的属性。
        /// </summary>
        [DefaultValue("")]
        [Browsable(true)]
        [Category("CustomerEx")]
        [Description("获取或设置一个字符串，该字符串指定要从中取值的数据源的属性。")]
        public new string ValueMember
        {
            get
            {
                return base.ValueMember;
            }
            set
            {
                base.ValueMember = value;
            }
        }
        #endregion

        #region IDKControl 属性


        /// <summary>
        /// 获取或设置控件是否显示边框颜色。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示边框颜色。")]
        [DefaultValue(true)]
        public bool ShowBorderColor
        {
            get
            {
                return this._showBorderColor;
            }
            set
            {
                // A change recomputes the border colour through InvalidateBorder.
                if (this._showBorderColor != value)
                {
                    this._showBorderColor = value;
                    this.InvalidateBorder();
                }
            }
        }
        private bool _showBorderColor = true;

        #endregion

        #region IDataVerifiable 属性

        /// <summary>
        /// 获取或设置控件的项目名。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件的项目名。")]
        [DefaultValue(null)]
        public string CDItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                // Only stored here; it becomes the format argument of the DKC_0001 message when
                // must-input validation fails.
                _itemName = value;
            }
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
            {
                return _mustInput;
            }
            set
            {
                // Order matters: ResetMustOrSimpleChecked first checks an item if none is checked,
                // so ValidateData then passes and only an empty list records DKC_0001. Turning the
                // flag off makes ValidateData clear the validation error. The border is redrawn
                // here only when the flag is turned on and the must-input alert is shown.
                if (_mustInput != value)
                {
                    _mustInput = value;
                    ResetMustOrSimpleChecked();
                    ValidateData();
                    if (_mustInput && _showMustInputAlert) InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取或设置控件在验证输入错误时，如何提示。
        /// </summary>
        [DefaultValue(typeof(InputErrorAlert), "Validated")]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件在验证输入错误时，如何提示。")]
        public InputErrorAlert InputErrorAlert
        {
            get
            {
                return _errorAlert;
            }
            set
            {
                // A change of alert mode recomputes the border colour.
                if (_errorAlert != value)
                {
                    _errorAlert = value;
                    InvalidateBorder();
                }
            }
        }
        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;

        /// <summary>
        /// 获取或设置控件是否显示必须输入项目提示。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示必须输入项目提示。")]
        [DefaultValue(true)]
        public bool ShowMustInputAlert
        {
            get
            {
                return _showMustInputAlert;
            }
            set
            {
                if (_showMustInputAlert != value)
                {
                    _showMustInputAlert = value;
                    InvalidateBorder();
                }
            }
        }
        private bool _showMustInputAlert = true;


        /// <summary>
        /// 获取或设置当验证不通过时，控件是否可以失去焦点。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
        [DefaultValue(true)]
        public bool CanLostFocusOnError
        {
            // Read by OnValidating: when false and HasError is true, focus cannot leave the
            // control.
            get { return _canLostFocusOnError; }
            set { _canLostFocusOnError = value; }
        }
        private bool _canLostFocusOnError = true;

        /// <summary>
        /// 获取控件校验时是否有错误。
        /// </summary>
        [Description("获取控件校验时是否有错误。")]
        [Category("IDataVerifiable")]
        [DefaultValue(false)]
        public bool HasError
        {
            get
            {
                // True when either a customer error or a validation error is set.
                return _hasCustomerError || _hasError;
            }
        }

        /// <summary>
        /// 获取控件校验时的错误编码。
        /// </summary>
        [Description("获取控件校验时的错误编码。")]
        [Category("IDataVerifiable")]
        [DefaultValue(ControlErrorCode.DKC_0000)]
        public ControlErrorCode ErrorCode
        {
            get
            {
                // A customer error is reported with the fixed DKC_C001 code, whatever validation
                // code is stored.
                if (_hasCustomerError)
                    return ControlErrorCode.DKC_C001;
                return _errorCode;
            }
        }

        /// <summary>
        /// 获取控件校验时的错误信息。
        /// </summary>
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        [DefaultValue(null)]
        public string ErrorMessage
        {
            get
            {
                // Same precedence as ErrorCode; the message given to SetCustomerError may itself
                // be null.
                if (_hasCustomerError)
                    return _customerErrorMessage;
                return _errorMessage;
            }
        }

        #endregion

        #endregion

        #region 事件

        /// <summary>
        /// 当某项的选中状态更改后发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当某项的选中状态更改后发生。")]
        public event ItemCheckedEventHandler ItemChecked
        {
            // Raised after a check has actually changed, unlike the inherited ItemCheck, which
            // fires while the change is still pending and can be altered.
            add { Events.AddHandler(EventItemChecked, value); }
            remove { Events.RemoveHandler(EventItemChecked, value); }
        }

        #region IDataVerifiable

        /// <summary>
        /// 当 HasError 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当 HasError 属性的值更改时发生。")]
        public event EventHandler HasErrorChanged
        {
            add { Events.AddHandler(EventHasErrorChanged, value); }
            remove { Events.RemoveHandler(EventHasErrorChanged, value); }
        }

        #endregion

        #endregion

        #region 事件触发

        /// <summary>
        /// 引发 HasErrorChanged 事件。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnHasErrorChanged(EventArgs e)
        {
            // Raised by SetError and SetCustomerError only when their stored state changes.
            EventHandler eh = (EventHandler)Events[EventHasErrorChanged];
            if (eh != null) eh(this, e);
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            // Any exception from the base handler is discarded so the check rules are still
            // applied to the new items.
            try
            {
                base.OnDataSourceChanged(e);
            }
            catch { }
            // Re-applies the MustInput and SimpleChecked rules to the new item set, e.g. checks
            // one item when must-input is on and nothing is checked.
            ResetMustOrSimpleChecked();
        }

        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            base.OnDisplayMemberChanged(e);
            // A new display member can change the item set's presentation, so the rules are
            // applied again.
            ResetMustOrSimpleChecked();
        }

        protected override void OnValueMemberChanged(EventArgs e)
        {
            base.OnValueMemberChanged(e);
            // GetItemValue depends on ValueMember, so the rules are applied again after it
            // changes.
            ResetMustOrSimpleChecked();
        }


        /// <summary>
        /// 引发 ItemCheck 事件。
        /// </summary>
        /// <param name="ice"></param>
        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            // A nested call made while a forced Checked value is being assigned returns at once.
            if (_isMustChecking) return;
            // Raised for the items unchecked by the single-check loop below or by
            // ResetMustOrSimpleChecked: the change passes through without the rules, only a
            // pending Indeterminate being turned into Checked.
            if (_isSimpleChecking)
            {
                base.OnItemCheck(ice);
                if (ice.NewValue == CheckState.Indeterminate)
                {
                    ice.NewValue = CheckState.Checked;
                }
                return;
            }
            // Number of checked items once this change applies, since CheckedIndices still holds
            // the old state. Example: two checked and one being unchecked gives -1 + 2 = 1; one
            // checked and another being checked gives 2.
            int checkCount = (ice.NewValue == System.Windows.Forms.CheckState.Unchecked ? -1 : 1) + this.CheckedIndices.Count;
            // Unchecking the last checked item under MustInput is reverted by forcing NewValue
            // back to Checked; the method returns before base.OnItemCheck, so ItemCheck handlers
            // do not see this attempt.
            if (_mustInput && checkCount == 0)
            {
                _isMustChecking = true;
                ice.NewValue = System.Windows.Forms.CheckState.Checked;
                _isMustChecking = false;
                return;
            }

            // Checking a second item in single mode unchecks every other checked item through the
            // base method, so those unchecks raise no ItemChecked; the guard flag sends their
            // nested OnItemCheck calls through the pass-through branch above.
            if (_simpleChecked && checkCount > 1)
            {
                _isSimpleChecking = true;
                foreach (int index in CheckedIndices)
                {
                    if (index != ice.Index)
                    {
                        base.SetItemChecked(index, false);
                    }
                }
                _isSimpleChecking = false;
            }
            // The base raises ItemCheck; afterwards an Indeterminate value, set by handlers or
            // requested through SetItemCheckState, is changed to Checked.
            base.OnItemCheck(ice);
            if (ice.NewValue == CheckState.Indeterminate)
            {
                ice.NewValue = CheckState.Checked;
            }
        }

        /// <summary>
        /// 引发 ItemChecked 事件。
        /// </summary>
        /// <param name="ice"></param>
        protected virtual void OnItemChecked(ItemCheckedEventArgs ice)
        {
            // Handlers receive the item index with its new and old states.
            ItemCheckedEventHandler eh = (ItemCheckedEventHandler)Events[EventItemChecked];
            if (eh != null) eh(this, ice);
        }

        /// <summary>
        /// 引发 KeyPress 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The space key toggles the selected item's check inside the base handler, so the
            // state is read before and after it and ItemChecked is raised only if it changed.
            if (e.KeyChar == ' ' && SelectionMode != SelectionMode.None)
            {
                int index = this.SelectedIndex;
                // Without a valid selection there is nothing to toggle, and the key goes to the
                // base unchanged.
                if (index < 0 || index >= this.Items.Count)
                {
                    base.OnKeyPress(e);
                    return;
                }
                CheckState oldState = GetItemCheckState(index);

                base.OnKeyPress(e);

                CheckState newState = GetItemCheckState(index);
                if (oldState != newState)
                {
                    // Must-input bookkeeping runs before ItemChecked handlers, so they see the
                    // updated error state.
                    CheckOnItemChecked();
                    ItemCheckedEventArgs ice = new ItemCheckedEventArgs(index, newState, oldState);
                    OnItemChecked(ice);
                }
            }
            else
            {
                base.OnKeyPress(e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // SelectedIndex below 1 means the first item or no selection; Up or Left then goes
            // through SelectPrevItem, which clears the selection or wraps to the last item. With
            // an empty list both branches reach Select methods that return at once.
            if (this.SelectedIndex < 1)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
                {
                    this.SelectPrevItem(true);
                    e.Handled = true;
                    return;
                }
            }
            // On the last item Down or Right goes through SelectNextItem, which clears the
            // selection or wraps to the first item.
            if (this.SelectedIndex == this.Items.Count - 1)
            {
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)
                {
                    this.SelectNextItem(true);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 引发 Enter 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            // Set before the base raises Enter, so the border colour is updated first.
            Entered = true;
            base.OnEnter(e);
        }

        /// <summary>
        /// 引发 GotFocus 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// 引发 LostFocus 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// 引发 Leave 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// 引发 Validating 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            // Checked after the base handlers, which may have set a customer error; cancelling
            // keeps focus in the control while an error is present and CanLostFocusOnError is
            // false.
            if (HasError && !_canLostFocusOnError)
            {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// 引发 Validated 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidated(EventArgs e)
        {
            // Validation let focus go, so the focus-dependent border colour is recomputed.
            Entered = false;
            base.OnValidated(e);
        }


        /// <summary>
        /// 引发 MouseEnter 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Set before MouseEnter handlers run, recomputing the border colour.
            MouseOver = true;
            base.OnMouseEnter(e);
        }

        /// <summary>
        ///  引发 MouseLeave 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Cleared after MouseLeave handlers run, recomputing the border colour.
            MouseOver = false;
        }

        /// <summary>
        /// 引发 MouseMove 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 引发 MouseDown 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }


        /// <summary>
        /// 引发 MouseUp 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }


        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WmReflectCommand(ref Message m)
        {
            // wParam is cast through long so a 64-bit pointer value is truncated rather than
            // overflowing the int conversion; the notification code is the high word, e.g.
            // 0x00010005 gives 1, LBN_SELCHANGE.
            int wParam = (int)(long)m.WParam;
            wParam = (wParam >> 16) & 0xFFFF;
            switch (wParam)
            {
                case LBN_SELCHANGE:
                case LBN_DBLCLK:
                    int selectedIndex = this.SelectedIndex;
                    // Without a valid selected index there is no item whose check could have
                    // changed.
                    if (selectedIndex < 0 || selectedIndex >= this.Items.Count)
                    {
                        base.WmReflectCommand(ref m);
                        break;
                    }
                    CheckState oldState = GetItemCheckState(selectedIndex);

                    // A click-driven check change happens inside the base handler, so the selected
                    // item's state is compared around this call.
                    base.WmReflectCommand(ref m);


                    CheckState newState = GetItemCheckState(selectedIndex);
                    if (oldState != newState)
                    {
                        CheckOnItemChecked();
                        ItemCheckedEventArgs ice = new ItemCheckedEventArgs(selectedIndex, newState, oldState);
                        OnItemChecked(ice);
                    }

                    break;
                default:
                    base.WmReflectCommand(ref m);
                    break;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Default painting runs first, then the border is drawn over it with the cached
            // colour.
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT ||
                m.Msg == WM_NCPAINT ||
                m.Msg == WM_CTLCOLOREDIT)
                BorderColorPaint.WmBorderPaint(_borderColor, Width, Height, ref m);
        }

        #endregion

        #region 方法

        #region CheckedListBox


        /// <summary>
        /// 根据一个对象，获取对应的数据箱里的值。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public virtual object GetItemValue(object item)
        {
            // A value exists only when the control is bound to a data source; unbound items give
            // null.
            if (this.DataManager != null)
            {
                string propertyName = ValueMember;
                if (propertyName == null) propertyName = string.Empty;
                // Only the last segment of a dotted ValueMember is used as the property name, e.g.
                // "Customer.Id" reads the property "Id" from the item.
                int index = propertyName.LastIndexOf(".");
                if (index != -1)
                {
                    propertyName = propertyName.Substring(index + 1);
                }
                return FilterItemOnProperty(item, propertyName);
            }
            return null;
        }

        /// <summary>
        /// 获取选中的文本。
        /// </summary>
        /// <returns></returns>
        public virtual List<string> GetCheckedItemTexts()
        {
            List<string> objs = new List<String>();
            // Uses GetItemText, so texts follow DisplayMember and formatting.
            foreach (object item in CheckedItems)
            {
                objs.Add(GetItemText(item));
            }
            return objs;
        }
        /// <summary>
        /// 获取选中的值。
        /// </summary>
        /// <returns></returns>
        public virtual List<object> GetCheckedItemValues()
        {
            return GetCheckedItemValues<object>();
        }
        /// <summary>
        /// 获取选中的值。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual List<T> GetCheckedItemValues<T>()
        {
            List<T> objs = new List<T>();
            foreach (object item in CheckedItems)
            {
                // Each value is cast to T; a null value with a non-nullable value type T throws,
                // and an unbound control yields only nulls.
                objs.Add((T)GetItemValue(item));
            }
            return objs;
        }
        
        /// <summary>
        /// 设置所有项目选择状态。
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetItemsChecked(bool value)
        {
            // Goes through the hidden SetItemChecked, so each item whose state changes raises
            // ItemChecked, and OnItemCheck's rules still apply: under MustInput the last checked
            // item stays checked, and under SimpleChecked checking all leaves only the last item
            // checked.
            for (int i = 0; i < Items.Count; i++)
            {
                SetItemChecked(value, i);
            }
        }

        /// <summary>
        /// 获取所有项目选中状态。
        /// </summary>
        /// <returns></returns>
        public virtual CheckState GetItemsCheckState()
        {
            // Summary of all items: none checked gives Unchecked, some gives Indeterminate (3
            // items, 2 checked), all gives Checked unless 3D boxes are on and one of them is
            // Indeterminate. CheckedItems counts Indeterminate items as well.
            int checkCount = CheckedItems.Count;
            if (checkCount == 0) return CheckState.Unchecked;
            else
            {
                int itemCount = Items.Count;
                if (checkCount != itemCount)
                {
                    return CheckState.Indeterminate;
                }
                else//checkCount==itemCount
                {
                    if (!ThreeDCheckBoxes) return CheckState.Checked;

                    //看看项目是否存在不确定状态，存在返回不确定状态
                    for (int i = 0; i < CheckedItems.Count; i++)
                    {
                        // Every item is checked here, so CheckedItems.Count equals Items.Count and
                        // the indexes cover the whole list.
                        CheckState state = GetItemCheckState(i);
                        if (state == CheckState.Indeterminate)
                        {
                            return CheckState.Indeterminate;
                        }
                    }
                    return CheckState.Checked;
                }
            }
        }
        
        
        /// <summary>
        /// 根据 指定对象引用 设置项目的选中状态。
        /// </summary>
        /// <param name="items"></param>
        /// <param name="value"></param>
        public virtual void SetItemCheckedByItem(bool value, params object[] items)
        {
            // For each requested item only the first list entry that Equals it is changed; null
            // list entries are skipped and items not found are ignored.
            foreach (object item in items)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    object u_item = Items[i];
                    if (u_item != null)
                    {
                        if (u_item.Equals(item))
                        {
                            SetItemChecked(value, i);
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 根据 指定的值 设置项目的选中状态。
        /// </summary>
        /// <param name="itemValues"></param>
        /// <param name="value"></param>
        public virtual void SetItemCheckedByValue(bool value, params object[] itemValues)
        {
            foreach (object itemValue in itemValues)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    // Same search by value; with no data source every value is null, so nothing
                    // matches.
                    object i_v = GetItemValue(Items[i]);
                    if (i_v != null)
                    {
                        if (i_v.Equals(itemValue))
                        {
                            SetItemChecked(value, i);
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 多项设置项目的选中状态。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="indexs"></param>
        public void SetItemChecked(bool value, params int[] indexs)
        {
            // Applies one state to several indexes in order, each through SetItemChecked(int,
            // bool) with its own ItemChecked event.
            foreach (int index in indexs)
            {
                SetItemChecked(index, value);
            }
        }

        /// <summary>
        /// 设置项目的选中状态。
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public new void SetItemChecked(int index,bool value)
        {
            // Hides the base method, so callers holding a CheckedListBox reference reach the base
            // version and no ItemChecked is raised; the event carries only Checked or Unchecked,
            // built from the compared bools.
            bool oldValue = GetItemChecked(index);
            base.SetItemChecked(index, value);
            if (value != oldValue)
            {
                CheckOnItemChecked();
                ItemCheckedEventArgs ice = new ItemCheckedEventArgs(index, (value ? CheckState.Checked : CheckState.Unchecked), (oldValue ? CheckState.Checked : CheckState.Unchecked));
                OnItemChecked(ice);
            }
        }
        /// <summary>
        /// 设置项目的选中状态。
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public new void SetItemCheckState(int index,CheckState value)
        {
            // Like SetItemChecked but compares full CheckState values; an Indeterminate request
            // ends up Checked through OnItemCheck.
            CheckState oldValue = GetItemCheckState(index);
            base.SetItemCheckState(index, value);
            if (value != oldValue)
            {
                CheckOnItemChecked();
                ItemCheckedEventArgs ice = new ItemCheckedEventArgs(index, value, oldValue);
                OnItemChecked(ice);
            }
        }


        /// <summary>
        /// 选中下一项
        /// </summary>
        public void SelectNextItem(bool clearSelect = true)
        {
            // Moves the selection down one; from no selection it goes to item 0. Past the last
            // item it wraps to 0 when MustInput is on or clearSelect is false, otherwise it clears
            // the selection. Example: 5 items at index 4, clearSelect true, no MustInput: index 5
            // becomes -1 and the selection is cleared.
            int c = Items.Count;
            if (c < 1) return;

            int index = SelectedIndex;
            index++;
            if (index >= c)
            {
                if (_mustInput || !clearSelect)
                {
                    index = 0;
                }
                else
                {
                    index = -1;
                }
            }
            if (index < 0)
            {
                SelectedIndex = 0;
                ClearSelected();
                return;
            }
            else
            {
                SelectedIndex = index;
            }
        }
        /// <summary>
        /// 选中上一项
        /// </summary>
        public void SelectPrevItem(bool clearSelect = true)
        {
            // Moves the selection up one. From no selection (-1 becomes -2) it wraps to the last
            // item; from the first item it clears the selection unless MustInput is on or
            // clearSelect is false, which wrap as well. Example: 5 items at index 0, clearSelect
            // true: -1 clears; at -1: -2 selects 4.
            int c = Items.Count;
            if (c < 1) return;

            int index = SelectedIndex;
            index--;

            if (index < -1 || ((_mustInput || !clearSelect) && index < 0))
            {
                index = c - 1;
            }

            if (index < 0)
            {
                ClearSelected();
                return;
            }
            else
            {
                SelectedIndex = index;
            }
        }

        #endregion

        /// <summary>
        /// 需要时，重新设置必须选中项或者单一选中。
        /// </summary>
        protected internal virtual void ResetMustOrSimpleChecked()
        {
            // MustInput with nothing checked: check the selected item, or item 0 when none is
            // selected, and stop, as only one item is then checked. An empty list is left as it
            // is.
            if (_mustInput)
            {
                if (base.CheckedIndices.Count == 0)
                {
                    if (Items.Count > 0)
                    {
                        int i = SelectedIndex < 0 ? 0 : SelectedIndex;
                        SetItemChecked(i, true);
                        return;
                    }
                    return;
                }
            }
            if (SimpleChecked)
            {
                if (CheckedIndices.Count > 1)
                {
                    // The flag lets the resulting OnItemCheck calls through without the rules;
                    // finally resets it even if a handler throws.
                    _isSimpleChecking = true;
                    try
                    {
                        // Keeps the selected item when it is checked, otherwise the first checked
                        // one. Example: checked 1, 3, 4 with SelectedIndex 3 unchecks 1 and 4;
                        // with SelectedIndex 2 it keeps 1.
                        int selectedIndex = CheckedIndices.Contains(SelectedIndex) ? SelectedIndex : CheckedIndices[0];
                        foreach (int index in CheckedIndices)
                        {
                            if (index != selectedIndex)
                            {
                                // Uses the hidden SetItemChecked, so each uncheck raises
                                // ItemChecked.
                                this.SetItemChecked(index, false);
                            }
                        }
                    }
                    finally
                    {
                        _isSimpleChecking = false;
                    }
                }
            }
        }
        

        /// <summary>
        /// 检测控件选中情况是否合法。
        /// </summary>
        private void CheckOnItemChecked()
        {
            // Runs only under MustInput and only when the checked count differs from the last one
            // seen; the -1 start value makes the first call proceed.
            if (_mustInput && this._inputCount!= CheckedItems.Count)
            {
                this._inputCount = CheckedItems.Count;

                // Some item is checked, so the must-input error is cleared.
                if (this._inputCount > 0) ClearError();
                else
                {
                    // Nothing is checked: re-check the selected item, or item 0; this re-enters
                    // through SetItemChecked, sees a count of 1 and clears the error. With
                    // SelectedIndex 0 the second branch checks that same item. Only an empty list
                    // records DKC_0001 with the item name.
                    if (SelectedIndex > 0)
                    {
                        this.SetItemChecked(this.SelectedIndex, true);
                    }
                    else if (this.Items.Count > 0)
                    {
                        this.SetItemChecked(0, true);
                    }
                    else
                    {
                        SetError(true, ControlErrorCode.DKC_0001, _itemName);
                    }
                }
            }
        }

        /// <summary>
        /// 在控件颜色改变后，使控件无效从而触发 OnPaint 事件。
        /// </summary>
        private void InvalidateBorder()
        {
            // BorderColorPaint derives the colour from this control together with the focus and
            // mouse-over flags; an unchanged colour causes no repaint.
            Color? borderColor = BorderColorPaint.GetBorderColor(this, _entered, _mouseOver);
            if (borderColor != _borderColor)
            {
                _borderColor = borderColor;

                // With a parent, the control's rectangle in the parent is invalidated together
                // with child controls; without one, only the control itself.
                if (Parent == null)
                {
                    Invalidate();
                }
                else
                {
                    Parent.Invalidate(Bounds, true);
                }
            }
        }
        #endregion

        #region IDataVerifiable 方法

        /// <summary>
        /// 手动设置自定义的校验错误。
        /// </summary>
        /// <param name="hasError"></param>
        /// <param name="errorMessage"></param>
        public virtual void SetCustomerError(bool hasError, string errorMessage)
        {
            // Raises HasErrorChanged whenever the flag or the message changes, even if HasError as
            // a whole stays the same because a validation error is also set.
            if (_hasCustomerError != hasError || _customerErrorMessage != errorMessage)
            {
                _hasCustomerError = hasError;
                _customerErrorMessage = errorMessage;
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除自定义的校验错误。
        /// </summary>
        public virtual void ClearCustomerError()
        {
            SetCustomerError(false, null);
        }

        /// <summary>
        /// 对控件进行必填校验。
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateData()
        {
            // Required and nothing checked: records DKC_0001 with CDItemName as format argument
            // and returns false; otherwise clears the validation error, leaving any customer
            // error, and returns true.
            if (_mustInput && this.CheckedItems.Count == 0)
            {
                SetError(true, ControlErrorCode.DKC_0001, _itemName);
                return false;
            }
            ClearError();
            return true;
        }

        /// <summary>
        /// 清除所有项目的选中状态。
        /// </summary>
        public virtual void ClearValue()
        {
            // Unchecks through SetItemsChecked, so under MustInput one item stays checked.
            SetItemsChecked(false);
        }

        /// <summary>
        /// 设置校验错误。
        /// </summary>
        /// <param name="hasError"></param>
        /// <param name="code"></param>
        /// <param name="args"></param>
        protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
        {
            // Updates only when the flag or code changes, so a call with the same pair but other
            // args keeps the old message. The message is the code's description from
            // EnumEx.GetDescription, formatted with args when any are given.
            if (_hasError != hasError || _errorCode != code)
            {
                _hasError = hasError;
                _errorCode = code;
                if (args != null && args.Length > 0)
                    _errorMessage = string.Format(EnumEx.GetDescription(code, true), args);
                else
                    _errorMessage = EnumEx.GetDescription(code, true);
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除校验错误。
        /// </summary>
        protected void ClearError()
        {
            // Uses DKC_0000 with no arguments; its description becomes the stored message.
            SetError(false, ControlErrorCode.DKC_0000);
        }

        #endregion

        #region IAsyncControl 成员



        /// <summary>
        /// 异步创建开始？
        /// </summary>
        public virtual void BeginAsync(ref bool doFocus)
        {
            // If the caller asked for focus and the control already has it, this is remembered for
            // EndAsync and doFocus is cleared so the caller does not focus it again. Enabled is
            // saved before disabling, so calls must pair: a second BeginAsync before EndAsync
            // would save the disabled state.
            _asyncBeginFocused = false;
            if (doFocus && this.Focused)
            {
                _asyncBeginFocused = true;
                doFocus = false;
            }
            _asyncBeginStatus = this.Enabled;
            this.Enabled = false;
        }

        /// <summary>
        /// 异步创建结束？
        /// </summary>
        public virtual void EndAsync()
        {
            // Restores the Enabled value saved by BeginAsync, and gives focus back if the control
            // held it then.
            this.Enabled = _asyncBeginStatus;
            if (_asyncBeginFocused) this.Focus();
        }

        #endregion
    }
}
