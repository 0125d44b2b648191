/*
 * A ListBox that can require a selection, report validation errors through HasErrorChanged, and
 * paint a border whose colour follows focus, mouse hover and error state. Focus, hover and error
 * changes all go through InvalidateBorder, which asks BorderColorPaint for a colour and caches it
 * in _borderColor. WndProc then draws that colour after each paint message. When the data source
 * is a DataTable and AutoNullData is on, a blank row is inserted at index 0. Selection helpers,
 * ClearValue and InitValue keep that row first. BeginAsync and EndAsync disable the control around
 * background work and restore it afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls {
    [ToolboxBitmap(typeof(ListBox))]
    public class LstListBox : ListBox, IDataVerifiable, IMustInput, IDKControl, IAsyncControl {
        /// <summary>
        /// Set on Enter and cleared only on Validated, so the focused border stays while validation
        /// is cancelled.
        /// </summary>
        private bool _entered;
        private bool _mouseOver;
        private bool _autoNullData;
        private string _itemName;
        private bool _mustInput;
        private bool _hasError;
        /// <summary>
        /// A caller-set error kept apart from the built-in one; when set, it wins in ErrorCode and
        /// ErrorMessage.
        /// </summary>
        private bool _hasCustomerError;
        private ControlErrorCode _errorCode;
        private string _errorMessage;
        private string _customerErrorMessage;
        /// <summary>
        /// Enabled state saved by BeginAsync and restored by EndAsync. A second BeginAsync before
        /// EndAsync would save false here.
        /// </summary>
        private bool _asyncBeginStatus;
        /// <summary>
        /// Whether BeginAsync found the control focused, so EndAsync can give focus back.
        /// </summary>
        private bool _asyncBeginFocused;

        [Category("CustomerEx")]
        [Description("当 HasError 属性的值更改时发生。")]
        public event EventHandler HasErrorChanged {
            // Handlers live in the component's Events list under the EventHasErrorChanged key, and
            // OnHasErrorChanged reads them from there.
            add { Events.AddHandler(EventHasErrorChanged, value); }
            remove { Events.RemoveHandler(EventHasErrorChanged, value); }
        }

        public LstListBox() {
            FormattingEnabled = false;
            CommonSetting.InitControls(this);
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool Entered {
            get { return _entered; }
            protected set {
                if (_entered != value) {
                    _entered = value;
                    // InvalidateBorder repaints only if the computed colour differs from the
                    // cached one.
                    InvalidateBorder();
                }
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool MouseOver {
            get { return _mouseOver; }
            protected set {
                if (_mouseOver != value) {
                    _mouseOver = value;
                    InvalidateBorder();
                }
            }
        }
        /// <summary>
        /// Last colour from BorderColorPaint; null is passed unchanged to WmBorderPaint.
        /// </summary>
        private Color? _borderColor = null;
        /// <summary>
        /// Starts at -1 so the first MustInput check differs from any real count (0 or more) and
        /// always runs.
        /// </summary>
        private int _inputCount = -1;

        [DefaultValue(false)]
        [Description("获取或设置一个值，该值指示是否向数据源中插入null选项（数据源为DataTable）。")]
        [Category("CustomerEx")]
        public virtual bool AutoNullData {
            get { return _autoNullData; }
            set {
                if (_autoNullData != value) {
                    _autoNullData = value;
                    // Called with canRemove true: turning the option on inserts a blank row at
                    // index 0 of the current DataTable, and turning it off removes the row at
                    // index 0.
                    SetNullData(DataSource, true);
                }
            }
        }
        private bool _canClearSelect = true;
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("获取或设置一个值，该值指示是否允许SelectIndex=-1（MustInput=false，AutoNullData=false时起作用）。")]
        [Category("CustomerEx")]
        public virtual bool CanClearSelect {
            get { return _canClearSelect; }
            set {
                if (_canClearSelect != value) {
                    _canClearSelect = value;
                }
            }
        }

        public override SelectionMode SelectionMode {
            get { return base.SelectionMode; }
            set {
                // While MustInput is on, a request for None is silently ignored, because a None
                // list can hold no selection.
                if (value == SelectionMode.None && _mustInput) return;
                base.SelectionMode = value;
            }
        }
        [DefaultValue(12)]
        public override int ItemHeight {
            get { return base.ItemHeight; }
            set { base.ItemHeight = value; }
        }

        [Category("CustomerEx")]
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("获取或设置控件的数据源。")]
        public new Object DataSource {
            get { return base.DataSource; }
            set {
                // The blank row is inserted before binding, so it is already in the table when the
                // list is built. canRemove is false, so assigning a source never removes a row.
                SetNullData(value, false);
                base.DataSource = value;
            }
        }

        protected virtual void OnHasErrorChanged(EventArgs e) {
            EventHandler handler = (EventHandler)Events[EventHasErrorChanged];
            if (handler != null) {
                handler(this, e);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e) {
            // Runs before the base call, so a required selection is restored or an error set
            // before SelectedIndexChanged subscribers run.
            CheckOnSelectedIndexChanged();
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            // SelectedIndex < 1 covers both the first item (0) and no selection (-1). Setting
            // Handled stops the default arrow handling, so SelectPrevItem decides where to go.
            if (SelectedIndex < 1 && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)) {
                SelectPrevItem(_canClearSelect);
                e.Handled = true;
            } else if (SelectedIndex == Items.Count - 1 && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)) {
                // At the last item, Down or Right goes to SelectNextItem, which wraps to the top
                // or clears the selection.
                SelectNextItem(_canClearSelect);
                e.Handled = true;
            }
        }
        protected override void OnEnter(EventArgs e) {
            Entered = true;
            base.OnEnter(e);
        }
        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);
        }
        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
        }
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
            base.OnValidating(e);
            // With an error and CanLostFocusOnError false, cancelling keeps focus here; Validated
            // is then not raised and Entered stays true.
            if(HasError && !_canLostFocusOnError) {
                e.Cancel = true;
            }
        }
        protected override void OnValidated(EventArgs e) {
            Entered = false;
            base.OnValidated(e);
        }
        protected override void OnMouseEnter(EventArgs e) {
            MouseOver = true;
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            MouseOver = false;
        }
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
        }
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
        }
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            // The base control paints first, then the custom border is drawn over it for paint,
            // non-client paint and edit colour messages.
            if (m.Msg == Win32WndMessage.WM_PAINT || m.Msg == Win32WndMessage.WM_NCPAINT || m.Msg == Win32WndMessage.WM_CTLCOLOREDIT) {
                BorderColorPaint.WmBorderPaint(_borderColor, Width, Height, ref m);
            }
        }

        /// <summary>
        /// Returns null when the list is not data-bound. A dotted ValueMember is cut to its last
        /// segment, so "Order.CustomerId" reads the CustomerId property of the item. With an empty
        /// ValueMember, FilterItemOnProperty returns the item itself.
        /// </summary>
        public virtual object GetItemValue(object item) {
            if (DataManager != null) {
                string valueMember = ValueMember ?? String.Empty;
                int index = valueMember.LastIndexOf(".");
                if (index != -1) {
                    valueMember = valueMember.Substring(index + 1);
                }
                return FilterItemOnProperty(item, valueMember);
            }
            return null;
        }

        /// <summary>
        /// Example with 3 items at index 2: index becomes 3, which is not below 3. It wraps to 0 if
        /// MustInput, !clearSelect or AutoNullData; otherwise it becomes -1.
        /// </summary>
        public void SelectNextItem(bool clearSelect) {
            int count = Items.Count;
            if (count < 1) return;

            int index = SelectedIndex;
            index++;
            if (index >= count) {
                if (_mustInput || !clearSelect || _autoNullData) {
                    index = 0;
                } else {
                    index = -1;
                }
            }

            if (index < 0) {
                // A -1 result clears the selection, passing through index 0 first.
                SelectedIndex = 0;
                SelectedIndex = -1;
            } else {
                SelectedIndex = index;
            }
        }

        /// <summary>
        /// Example with 3 items: from 0 the index becomes -1, which clears the selection if
        /// clearing is allowed; otherwise it wraps to 2. From -1 it becomes -2 and always wraps to
        /// 2.
        /// </summary>
        public void SelectPrevItem(bool clearSelect) {
            int count = Items.Count;
            if (count < 1) return;

            int index = SelectedIndex;
            index--;
            // -1 is kept only when clearing is allowed; any lower value, or -1 when clearing is
            // not allowed, wraps to the last item.
            if (index < -1 || ((_mustInput || !clearSelect || _autoNullData) && index < 0)) {
                index = count - 1;
            }

            SelectedIndex = index;
        }

        /// <summary>
        /// Selects an existing entry or adds a missing one and selects it. Returns the new DataRow
        /// only when a row is added to a bound DataTable; otherwise it returns null. When unbound,
        /// it matches on display text and inserts the value at the top, ignoring insertAt.
        /// </summary>
        public virtual DataRow InitValue(string text, object value, int insertAt = 0) {
            if (DataManager == null) {
                if (Items.Count > 0) {
                    foreach (object item in Items) {
                        string itemText = GetItemText(item);
                        if (itemText == text) {
                            SelectedItem = item;
                            return null;
                        }
                    }
                }
                //如果没有该项，则添加。
                Items.Insert(0, value);
                SelectedIndex = 0;
                return null;
            }

            DataTable dataTable = DataSource as DataTable;
            // Bound sources other than DataTable are left untouched.
            if (dataTable == null) return null;
            if (value == null) {
                // A null value is matched as DBNull, because empty DataTable cells hold DBNull.
                value = DBNull.Value;
            }
            foreach (DataRow row in dataTable.Rows) {
                object itemValue = row[ValueMember];
                // Matching compares the ValueMember column with Equals, so the value must have the
                // same type as the column (an int does not equal a long).
                if (value.Equals(itemValue)) {
                    SelectedValue = itemValue;
                    return null;
                }
            }
            //如果没有该项，则添加。
            DataRow newRow = dataTable.NewRow();
            newRow[ValueMember] = value;
            // The added row shows the given text with a marker suffix.
            newRow[DisplayMember] = text + "【停用】";
            // insertAt -1 puts the row at the top and -2 appends it. Other negative values are
            // clamped to 0.
            if (insertAt == -1) {
                dataTable.Rows.InsertAt(newRow, 0);
                SelectedIndex = 0;
            } else if (insertAt == -2) {
                dataTable.Rows.Add(newRow);
                SelectedIndex = dataTable.Rows.Count - 1;
            } else {
                if (insertAt < 0) insertAt = 0;
                // Shifts by one so the blank row stays first; insertAt 0 with AutoNullData inserts
                // at 1.
                if (_autoNullData) insertAt++;
                dataTable.Rows.InsertAt(newRow, insertAt);
                // DataRowCollection.InsertAt appends when the position is past the end. The
                // selected index is then clamped; for example, 5 rows and insertAt 10 give 6 rows
                // with index 5 selected.
                if (insertAt >= dataTable.Rows.Count) {
                    insertAt = dataTable.Rows.Count - 1;
                }
                SelectedIndex = insertAt;
            }
            return newRow;
        }

        private void CheckOnSelectedIndexChanged() {
            // Acts only under MustInput and only when the count of selected items changed since
            // the last check.
            if (_mustInput && _inputCount != SelectedItems.Count) {
                _inputCount = SelectedItems.Count;
                if (_inputCount > 0) {
                    ClearError();
                } else {

                    if (Items.Count > 0) {
                        // Selecting the first item raises SelectedIndexChanged again; that pass
                        // sees a count of 1 and clears the error.
                        SetSelected(0, true);
                    } else {
                        SetError(true, ControlErrorCode.DKC_0001, _itemName);
                    }
                }
            }
        }
        /// <summary>
        /// Gets the colour from focus, hover and this control's state, and repaints only when it
        /// changed. With a parent, the parent repaints this control's bounds and their children.
        /// </summary>
        private void InvalidateBorder() {
            Color? borderColor = BorderColorPaint.GetBorderColor(this, _entered, _mouseOver);
            if (borderColor != _borderColor) {
                _borderColor = borderColor;

                if (Parent == null) {
                    Invalidate();
                } else {
                    Parent.Invalidate(Bounds, true);
                }
            }
        }
        /// <summary>
        /// Only DataTable sources are changed; any other source returns at once.
        /// </summary>
        private void SetNullData(object dataSource, bool canRemove) {
            DataTable dataTable = dataSource as DataTable;
            if (dataTable == null) return;

            if (_autoNullData) {
                dataTable.Rows.InsertAt(dataTable.NewRow(), 0);
            } else {
                if (canRemove) {
                    dataTable.Rows.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Key for the HasErrorChanged handler in the Events list.
        /// </summary>
        private static readonly object EventHasErrorChanged = new object();
        private bool _showBorderColor = true;
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示边框颜色。")]
        public bool ShowBorderColor {
            get { return _showBorderColor; }
            set {
                if (_showBorderColor != value) {
                    _showBorderColor = value;
                    InvalidateBorder();
                }
            }
        }
        [Description("获取或设置控件的项目名。")]
        [DefaultValue(null)]
        [Category("IDataVerifiable")]
        public string CDItemName {
            get { return _itemName; }
            set { _itemName = value; }
        }
        [DefaultValue(false)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否必须选中项目。")]
        public bool MustInput {
            get { return _mustInput; }
            set {
                if (_mustInput != value) {
                    _mustInput = value;
                    if (value) {
                        // Switching from None to One works because the SelectionMode setter blocks
                        // only None.
                        if (SelectionMode == SelectionMode.None) {
                            SelectionMode = SelectionMode.One;
                        }
                        if (SelectedItems.Count == 0 && Items.Count > 0) {
                            SetSelected(0, true);
                        }
                    }
                    // Runs when MustInput is turned on or off, so turning it off clears a
                    // required-selection error.
                    ValidateData();
                    if (_mustInput && _showMustInputAlert) {
                        InvalidateBorder();
                    }
                }
            }
        }

        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
        /// <summary>
        /// 获取或设置控件在验证输入错误时，如何提示。
        /// </summary>
        [DefaultValue(typeof(InputErrorAlert), "Validated")]
        [Description("获取或设置控件在验证输入错误时，如何提示。")]
        [Category("IDataVerifiable")]
        public InputErrorAlert InputErrorAlert {
            get { return _errorAlert; }
            set {
                if (_errorAlert != value) {
                    _errorAlert = value;
                    InvalidateBorder();
                }
            }
        }
        private bool _showMustInputAlert = true;
        /// <summary>
        /// 获取或设置控件是否显示必须输入项目提示。
        /// </summary>
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示必须输入项目提示。")]
        public bool ShowMustInputAlert {
            get { return _showMustInputAlert; }
            set {
                if (_showMustInputAlert != value) {
                    _showMustInputAlert = value;
                    InvalidateBorder();
                }
            }
        }
        private bool _canLostFocusOnError = true;
        /// <summary>
        /// 获取或设置当验证不通过时，控件是否可以失去焦点。
        /// </summary>
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
        public bool CanLostFocusOnError {
            get { return _canLostFocusOnError; }
            set { _canLostFocusOnError = value; }
        }

        /// <summary>
        /// 控件校验时的错误。
        /// </summary>
        [DefaultValue(false)]
        [Category("IDataVerifiable")]
        [Description("获取控件校验时是否有错误。")]
        public bool HasError { get { return _hasCustomerError || _hasError; } }
        /// <summary>
        /// 控件校验时的错误编码。
        /// </summary>
        [DefaultValue(typeof(ControlErrorCode), "DKC_0000")]
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        public ControlErrorCode ErrorCode { get { return _hasCustomerError ? ControlErrorCode.DKC_C001 : _errorCode; } }
        /// <summary>
        /// 控件校验时的错误信息。
        /// </summary>
        [DefaultValue(null)]
        [Category("IDataVerifiable")]
        [Description("获取控件校验时的错误编码。")]
        public string ErrorMessage { get { return _hasCustomerError ? _customerErrorMessage : _errorMessage; } }

        /// <summary>
        /// Raises HasErrorChanged and repaints only when the flag or the message changed, even if
        /// HasError as a whole stays the same.
        /// </summary>
        public virtual void SetCustomerError(bool hasError, string errorMessage) {
            if (_hasCustomerError != hasError || _customerErrorMessage != errorMessage) {
                _hasCustomerError = hasError;
                _customerErrorMessage = errorMessage;
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        public virtual void ClearCustomerError() {
            SetCustomerError(false, null);
        }

        public virtual bool ValidateData() {
            // With MustInput on and nothing selected, the required-selection error is set;
            // otherwise only the built-in error is cleared and the custom one stays.
            if (_mustInput && SelectedItems.Count == 0) {
                SetError(true, ControlErrorCode.DKC_0001, _itemName);
                return false;
            } else {
                ClearError();
                return true;
            }
        }

        public virtual void ClearValue() {
            if (Items.Count > 0) {
                // When clearing is not allowed, index 0 is selected instead; with AutoNullData
                // that is the blank row.
                if (_mustInput || _autoNullData || !_canClearSelect) {
                    SelectedIndex = 0;
                } else {
                    SelectedIndex = -1;
                }
            }
        }

        protected void SetError(bool hasError, ControlErrorCode code, params object[] args) {
            // Only the flag and the code are compared, so the message is rebuilt only when one of
            // them changes.
            if (_hasError != hasError || _errorCode != code) {
                _hasError = hasError;
                _errorCode = code;
                if (args != null && args.Length > 0) {
                    // The description of the code is used as a format string with the given
                    // arguments.
                    _errorMessage = String.Format(EnumEx.GetDescription(code, true), args);
                } else {
                    _errorMessage = EnumEx.GetDescription(code, true);
                }
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        protected void ClearError() {
            SetError(false, ControlErrorCode.DKC_0000);
        }

        public virtual void BeginAsync(ref bool doFocus) {
            _asyncBeginFocused = false;
            // If the caller wants focus and the control already has it, that is recorded and
            // doFocus is cleared, so EndAsync restores focus itself.
            if (doFocus && this.Focused) {
                _asyncBeginFocused = true;
                doFocus = false;
            }
            _asyncBeginStatus = this.Enabled;
            // Disabling a focused control moves focus away, which is why focus was recorded first.
            this.Enabled = false;
        }
        public virtual void EndAsync() {
            this.Enabled = _asyncBeginStatus;
            if (_asyncBeginFocused) {
                // Focus returns only if the control had it when BeginAsync ran.
                this.Focus();
            }
        }
    }
}
