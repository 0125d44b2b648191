/*
 * Extends the standard combo box with a read-only mode, an edit box that can refuse typing,
 * keyboard and wheel navigation that can pass through a blank selection, an optional blank first
 * row in a DataTable source, and a must-select validation state. Focus and hover changes set
 * Entered and MouseOver. Those recompute the border color, and WndProcInn draws that color on
 * paint messages. When the handle is created, the inner Edit child window is wrapped so that
 * ChildWndProc can filter paste, cut and typed characters, and EM_SETREADONLY is sent whenever
 * ReadOnly or EditReadOnly changes. Selection changes run ValidateData, which raises
 * HasErrorChanged through SetError. BeginAsync and EndAsync work as a pair, since they save and
 * restore ReadOnly and focus in fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security.Permissions;
using Brisalin.Utilities;
namespace Brisalin.WinForm.Controls
{
    [ToolboxBitmap(typeof(ComboBox))]
    public class CmbComboBox : ComboBox, IDataVerifiable, IMustInput, IDKControl, IAsyncControl, IChildNativeWindow
    {
        #region event
        /// <summary>
        /// Handlers live in the component's Events list under a static key object, so no delegate
        /// field is stored until someone subscribes; OnHasErrorChanged reads the same key.
        /// </summary>
        [Description("当 HasError 属性的值更改时发生。")]
        [Category("CustomerEx")]
        public event EventHandler HasErrorChanged
        {
            add { Events.AddHandler(EventHasErrorChanged, value); }
            remove { Events.RemoveHandler(EventHasErrorChanged, value); }
        }
        /// <summary>
        /// Called from SetError and SetCustomerError only when the stored error state or message
        /// actually changed.
        /// </summary>
        protected virtual void OnHasErrorChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)(Events[EventHasErrorChanged]);
            if (handler != null)
            {
                handler(this, e);
            }
        }
        [Category("CustomerEx")]
        [Description("当 ReadOnly 属性的值更改时发生。")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(EventReadOnlyChanged, value); }
            remove { Events.RemoveHandler(EventReadOnlyChanged, value); }
        }
        protected virtual void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = Events[EventReadOnlyChanged] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        [Description("当 EditReadOnly 属性的值更改时发生。")]
        [Category("CustomerEx")]
        public event EventHandler EditReadOnlyChanged
        {
            add { Events.AddHandler(EventEditReadOnlyChanged, value); }
            remove { Events.RemoveHandler(EventEditReadOnlyChanged, value); }
        }
        protected virtual void OnEditReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = Events[EventEditReadOnlyChanged] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion
        #region var
        private const int WM_NCDESTROY = 0x0082;
        private const int WM_CTLCOLOREDIT = 0x0133;
        /// <summary>
        /// These keys are compared by reference inside Events, so each event needs its own distinct
        /// instance.
        /// </summary>
        private static readonly object EventHasErrorChanged = new object();
        private static readonly object EventReadOnlyChanged = new object();
        private static readonly object EventEditReadOnlyChanged = new object();
        /// <summary>
        /// Inputs that InvalidateBorder passes to BorderColorPaint.GetBorderColor.
        /// </summary>
        private bool _entered;
        private bool _mouseOver;
        /// <summary>
        /// Null until InvalidateBorder first computes a color; WndProcInn hands the current value
        /// to the painter on every paint message.
        /// </summary>
        private Color? _borderColor = null;
        private bool _readOnly;
        private BorderStyle _borderStyle = BorderStyle.Fixed3D;
        /// <summary>
        /// Wraps the Edit child found in OnHandleCreated; it is released and set to null on
        /// WM_NCDESTROY, so a recreated handle gets a fresh wrapper.
        /// </summary>
        private ChildNativeWindow _childEdit;
        private bool _autoNullData;
        /// <summary>
        /// Defaults to true, so a new combo's text box refuses typed text until this is turned off.
        /// </summary>
        private bool _editReadOnly = true;
        private bool _canClearSelect = true;
        private string _itemName;
        private bool _showBorderColor = true;
        private bool _mustInput;
        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
        private bool _showMustInputAlert = true;
        private bool _canLostFocusOnError = true;
        /// <summary>
        /// _hasError comes from ValidateData through SetError, and _hasCustomerError from
        /// SetCustomerError. HasError is true if either is set, and when both are set the custom
        /// error decides ErrorCode and ErrorMessage.
        /// </summary>
        private bool _hasError;
        private bool _hasCustomerError;
        private ControlErrorCode _errorCode;
        private string _errorMessage;
        private string _customerErrorMessage;
        /// <summary>
        /// Filled by BeginAsync and read by EndAsync; a second BeginAsync before EndAsync would
        /// save the forced true instead of the earlier ReadOnly value.
        /// </summary>
        private bool _asyncBeginStatus;
        private bool _asyncBeginFocused;
        #endregion
        #region public constructions
        public CmbComboBox()
        {
            FormattingEnabled = false;
            CommonSetting.InitControls(this);
        }
        #endregion
        #region public attributes
        //----------为集成Entered、MouseOver属性到边框线上绘制添加属性---------/
        /// <summary>
        /// 获取或设置值，该值指定控件是被选中。
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool Entered
        {
            get { return _entered; }
            // Only this control changes it: true in OnEnter and false in OnValidated. The border
            // is recomputed only on an actual change.
            protected set
            {
                if (_entered != value)
                {
                    _entered = value;
                    InvalidateBorder();
                }
            }
        }
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual bool MouseOver
        {
            get { return _mouseOver; }
            // Set true in OnMouseEnter and false in OnMouseLeave, so the hover color follows the
            // pointer.
            protected set
            {
                if (_mouseOver != value)
                {
                    _mouseOver = value;
                    InvalidateBorder();
                }
            }
        }
        [DefaultValue(BorderStyle.Fixed3D)]
        [Description("获取或设置控件四周绘制的边框的类型。")]
        [Category("CustomerEx")]
        public virtual BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                // Rejects values outside the enum, for example an integer cast to BorderStyle,
                // before any state is changed.
                if (!Enum.IsDefined(typeof(BorderStyle), value))
                {
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(BorderStyle));
                }
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    // Recreating the handle destroys the old window, whose WM_NCDESTROY releases
                    // the edit wrapper, so OnHandleCreated wraps the new Edit child.
                    UpdateStyles();
                    RecreateHandle();
                    InvalidateBorder();
                }
            }
        }
        [Description("获取或设置一个值，该值指示此控件是否只读。")]
        [DefaultValue(false)]
        [Category("CustomerEx")]
        public virtual bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                if (_readOnly != value)
                {
                    // The edit box is switched before the event is raised, so handlers see it
                    // already in its new state.
                    _readOnly = value;
                    SetEditReadOnly();
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }
        [DefaultValue(true)]
        [Description("获取或设置一个值，该值指示文本框中的文本是否为只读。")]
        [Category("CustomerEx")]
        public virtual bool EditReadOnly
        {
            get { return _editReadOnly; }
            set
            {
                if (_editReadOnly != value)
                {
                    _editReadOnly = value;
                    SetEditReadOnly();
                    OnEditReadOnlyChanged(EventArgs.Empty);
                }
            }
        }
        [Description("获取或设置一个值，该值指示是否向数据源中插入null选项（数据源为DataTable）。")]
        [DefaultValue(false)]
        [Category("CustomerEx")]
        public virtual bool AutoNullData
        {
            get
            {
                return _autoNullData;
            }
            // Toggling changes the current DataTable source itself: turning it on inserts a new
            // blank row at index 0, and turning it off removes whatever row is at index 0. Other
            // kinds of source are left unchanged.
            set
            {
                if (_autoNullData != value)
                {
                    _autoNullData = value;
                    SetNullData(DataSource, true);
                }
            }
        }
        [Description("获取或设置一个值，该值指示是否允许SelectIndex=-1（MustInput=false，AutoNullData=false时起作用）。")]
        [DefaultValue(true)]
        [Category("CustomerEx")]
        public virtual bool CanClearSelect
        {
            // Read by SetDefaultOnCheck, ClearValue, SelectNextItem and SelectPrevItem. It only
            // matters while MustInput and AutoNullData are both false, since either of those
            // already rules out index -1.
            get { return _canClearSelect; }
            set
            {
                if (_canClearSelect != value)
                {
                    _canClearSelect = value;
                }
            }
        }

        /// <summary>
        /// Declared without override, so it hides the base property. Only assignments made through
        /// a CmbComboBox reference run SetNullData; a ComboBox or ListControl reference reaches the
        /// base setter directly.
        /// </summary>
        [Category("ListControl")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("获取或设置控件的数据源。")]
        [AttributeProvider(typeof(IListSource))]
        [DefaultValue(null)]
        public virtual object DataSource
        {
            get { return base.DataSource; }
            set
            {
                // The blank row is inserted before binding, so the bound list already shows it at
                // index 0. Passing canRemove false means an incoming table never loses a row here.
                // Assigning the same table twice with AutoNullData on adds a second blank row.
                SetNullData(value, false);
                base.DataSource = value;
            }
        }
        #endregion
        #region protect override
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Only one wrapper exists at a time; it is cleared on WM_NCDESTROY before the next
            // handle is created.
            if (_childEdit != null)
            {
                return;
            }
            // Looks up the inner edit box by its window class so its messages reach ChildWndProc.
            // The read-only state is then applied at once, so the new edit matches ReadOnly and
            // EditReadOnly.
            IntPtr windowHanle = WindowsAPI.FindWindowEx(Handle, IntPtr.Zero, "Edit", "");
            _childEdit = new ChildNativeWindow(this, "Edit");
            _childEdit.AssignHandle(windowHanle);
            SetEditReadOnly();
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Runs before the base raises SelectedIndexChanged, so when a blank selection is not
            // allowed, index -1 is replaced by 0 and handlers see the corrected index. That nested
            // change has raised the event and validated already, so it is not raised again here.
            // ValidateData runs last so the error state reflects the final selection.
            int selectedIndex = SelectedIndex;
            SetDefaultOnCheck();
            if (SelectedIndex != selectedIndex) return;
            base.OnSelectedIndexChanged(e);
            ValidateData();
        }
        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // In ReadOnly mode the navigation and deletion keys are marked handled so they cannot
            // change the selection. The method then returns, skipping the custom navigation below.
            if (_readOnly)
            {
                switch (e.KeyCode)
                {
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                case Keys.Back:
                    e.Handled = true;
                    break;
                default:
                    break;
                }
                return;
            }
            else if (_editReadOnly)
            {
                // When only the text is read-only, Delete and Backspace clear the selection
                // instead of editing text, unless MustInput forbids an empty value. The key is
                // swallowed either way.
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                {
                    if (!_mustInput)
                    {
                        ClearValue();
                    }
                    e.Handled = true;
                    return;
                }
            }
            // Custom navigation takes over only at the ends of the list and leaves the middle to
            // the base combo. With 3 items and CanClearSelect true: Up at 0 goes to -1, Up at -1
            // wraps to 2, Down at 2 goes to -1, and Down at -1 goes to 0.
            if (Items.Count > 0)
            {
                if (e.KeyCode == Keys.Up && SelectedIndex < 1)
                {
                    SelectPrevItem(_canClearSelect);
                    // SelectAll highlights the new item's whole text, and Handled keeps the base
                    // from moving the selection a second time.
                    SelectAll();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    if (SelectedIndex < 1 || SelectedIndex == Items.Count - 1)
                    {
                        SelectNextItem(_canClearSelect);
                        SelectAll();
                        e.Handled = true;
                    }
                }
            }
        }
        //---------为集成Entered、MouseOver属性到边框线上绘制添加事件---------/
        protected override void OnEnter(EventArgs e)
        {
            // Entered becomes true here but is cleared in OnValidated rather than OnLeave, so the
            // focus border stays while a cancelled validation keeps focus.
            Entered = true;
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
            // Keeps focus on the control while HasError is true and CanLostFocusOnError is false.
            // Custom errors count too, because HasError includes them.
            if (HasError && !_canLostFocusOnError)
            {
                e.Cancel = true;
            }
        }
        protected override void OnValidated(EventArgs e)
        {
            Entered = false;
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
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // A read-only combo normally never gets here, because WndProc drops WM_MOUSEWHEEL.
            // Only the Simple style is stepped here: wheel up (positive Delta) selects the
            // previous item and wheel down the next. Other styles keep the base behaviour.
            if (_readOnly)
            {
                return;
            }
            if (DropDownStyle == ComboBoxStyle.Simple)
            {
                if (Items.Count > 0)
                {
                    if (e.Delta > 0)
                    {
                        SelectPrevItem(_canClearSelect);
                    }
                    else
                    {
                        SelectNextItem(_canClearSelect);
                    }
                }
            }
        }
        /// <summary>
        /// Every message goes to the base first. The border is then drawn over the native painting
        /// for paint, non-client paint and edit-color messages. The edit wrapper is dropped on
        /// WM_NCDESTROY, the last message a window receives.
        /// </summary>
        protected virtual void WndProcInn(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCDESTROY)
            {
                ReleaseChildWindow();
            }
            else if (m.Msg == Win32WndMessage.WM_PAINT || m.Msg == Win32WndMessage.WM_NCPAINT || m.Msg == WM_CTLCOLOREDIT)
            {
                BorderColorPaint.WmBorderPaint(_borderColor, base.Width, base.Height, ref m);
            }
        }
        protected override void WndProc(ref Message m)
        {
            // Dropping mouse-down, double-click and wheel messages keeps a read-only combo from
            // opening its list or changing selection by mouse; dropping typed characters keeps a
            // letter from picking the item it starts.
            if (_readOnly)
            {
                if (m.Msg == Win32WndMessage.WM_LBUTTONDBLCLK || m.Msg == Win32WndMessage.WM_LBUTTONDOWN
                    || m.Msg == Win32WndMessage.WM_MOUSEWHEEL || m.Msg == Win32WndMessage.WM_CHAR)
                {
                    return;
                }
            }
            WndProcInn(ref m);
        }

        #endregion
        #region public methods

        /// <summary>
        /// Reads the value-member property of an item using only the part after the last dot, so
        /// ValueMember "Orders.Id" reads "Id". A null ValueMember becomes empty, which makes
        /// FilterItemOnProperty return the item itself. Null is returned when there is no data
        /// manager, meaning no data source is bound.
        /// </summary>
        public virtual object GetItemValue(object item)
        {
            if (DataManager != null)
            {
                string valMem = ValueMember;
                if (valMem == null)
                {
                    valMem = string.Empty;
                }
                int n = valMem.LastIndexOf(".");
                if (n != -1)
                {
                    valMem = valMem.Substring(n + 1);
                }
                return this.FilterItemOnProperty(item, valMem);
            }
            return null;
        }
        /// <summary>
        /// Selects an entry for the given value and adds it if missing. Without binding, the first
        /// item whose display text equals text is selected. Otherwise value itself is inserted at
        /// the top, so it displays as its own text. With a DataTable source, rows are matched on
        /// ValueMember and a new row is returned only when one was added. Other data sources return
        /// null with nothing selected.
        /// </summary>
        public virtual DataRow InitValue(string text, object value, int insertAt = 0)
        {
            if (this.DataManager == null)
            {
                if (Items.Count > 0)
                {
                    foreach (var item in Items)
                    {
                        var it = this.GetItemText(item);
                        if (it == text)
                        {
                            this.SelectedItem = item;
                            return null;
                        }
                    }
                }
                Items.Insert(0, value);
                this.SelectedIndex = 0;
                return null;
            }
            DataTable dt = this.DataSource as DataTable;
            if (dt == null)
            {
                return null;
            }
            if (value == null)
            {
                // A null value is looked up and stored as DBNull, the form a DataTable uses for
                // empty cells.
                value = DBNull.Value;
            }
            foreach (DataRow item in dt.Rows)
            {
                var it = item[this.ValueMember];
                // Equals also compares the boxed type, so an int 5 does not match a long 5 in the
                // column, and a new row is added instead.
                if (value.Equals(it))
                {
                    this.SelectedValue = it;
                    return null;
                }
            }
            DataRow dr = dt.NewRow();
            dr[this.ValueMember] = value;
            // The display text gets a fixed suffix, marking rows that were added here rather than
            // loaded with the table.
            dr[DisplayMember] = text + "【停用】";
            // An insertAt of -1 puts the row first, -2 appends it, and any other negative acts as
            // 0. With AutoNullData on, the position moves down one to stay after the blank row, so
            // insertAt 0 becomes 1.
            if (insertAt == -1)
            {
                dt.Rows.InsertAt(dr, 0);
                this.SelectedIndex = 0;
            }
            else
            {
                if (insertAt == -2)
                {
                    dt.Rows.Add(dr);
                    this.SelectedIndex = dt.Rows.Count - 1;
                }
                else
                {
                    if (insertAt < 0)
                    {
                        insertAt = 0;
                    }
                    if (_autoNullData)
                    {
                        insertAt++;
                    }
                    dt.Rows.InsertAt(dr, insertAt);
                    // InsertAt appends when the position is past the end, so the index used for
                    // selection is clamped to the last row. For example, 5 rows and insertAt 9
                    // gives index 5.
                    if (insertAt >= dt.Rows.Count)
                    {
                        insertAt = dt.Rows.Count - 1;
                    }
                    this.SelectedIndex = insertAt;
                }
            }
            return dr;
        }
        /// <param name="clearSelect">
        /// 如果为true，则当SelectedIndex=-1，以Items.Count索引至-1
        /// </param>
        public void SelectNextItem(bool clearSelect)
        {
            // Moves one item down, and from -1 to 0. Past the last item it goes to -1 when
            // clearSelect is true and neither MustInput nor AutoNullData is set, and otherwise
            // wraps to 0.
            int c = Items.Count;
            if (c < 1)
            {
                return;
            }
            int i = this.SelectedIndex;
            i++;
            if (i >= c)
            {
                if (_mustInput || !clearSelect || _autoNullData)
                {
                    i = 0;
                }
                else
                {
                    i = -1;
                }
            }
            this.SelectedIndex = i;
        }
        /// <param name="clearSelect">
        /// 如果为true，则当SelectedIndex=-1，以Items.Count索引至-1
        /// </param>
        public void SelectPrevItem(bool clearSelect)
        {
            // Moves one item up. From 0 it goes to -1 when a blank is allowed and otherwise wraps
            // to the last item. From -1, i becomes -2 and always wraps to the last item, so with 4
            // items and MustInput on, index 0 gives 3.
            int c = Items.Count;
            if (c < 1)
            {
                return;
            }
            int i = this.SelectedIndex;
            i--;
            if (i < -1 || ((_mustInput || !clearSelect || _autoNullData) && i < 0))
            {
                i = c - 1;
            }
            this.SelectedIndex = i;
        }

        #endregion || protect virutal methods
        #region ChildNativeWindow

        public virtual bool ChildWndProc(ChildNativeWindow child, ref Message m)
        {
            // While either read-only flag is set, paste, cut and typed characters are answered
            // here with a beep and true. Ctrl+C, Esc and Enter return false, and Backspace returns
            // _readOnly.
            if (_editReadOnly || _readOnly)
            {
                if (m.Msg == Win32WndMessage.WM_PASTE)
                {
                    WindowsAPI.MessageBeep(BeepType.OK);
                    return true;
                }
                else if (m.Msg == Win32WndMessage.WM_CUT)
                {
                    // Cut only copies: the selection goes to the clipboard and nothing is removed
                    // here. The length check matters because Clipboard.SetText throws on an empty
                    // string.
                    if (SelectionLength > 0)
                    {
                        Clipboard.SetText(SelectedText);
                    }
                    WindowsAPI.MessageBeep(BeepType.OK);
                    return true;
                }
                else if (m.Msg == Win32WndMessage.WM_CHAR)
                {
                    int msgChar = (int)m.WParam;
                    // Ctrl+X
                    if (msgChar == 24)
                    {
                        if (SelectionLength > 0)
                        {
                            Clipboard.SetText(SelectedText);
                        }
                        WindowsAPI.MessageBeep(BeepType.OK);
                        return true;
                    }
                    // Ctrl+C, Esc, Enter
                    else if (msgChar == 3 || msgChar == 27 || msgChar == '\r')
                    {
                        return false;
                    }
                    // Backspace
                    else if (msgChar == 8)
                    {
                        return _readOnly;
                    }
                    WindowsAPI.MessageBeep(BeepType.OK);
                    return true;
                }
            }

            // Double-clicks arrive at the edit child window, so they are passed on as the combo's
            // own DoubleClick.
            if (m.Msg == Win32WndMessage.WM_LBUTTONDBLCLK)
            {
                OnDoubleClick(EventArgs.Empty);
            }
            return false;
        }
        #endregion
        #region protect virtual methods
        /// <summary>
        /// Runs the base KeyDown handling directly, skipping the read-only and navigation logic in
        /// this class's OnKeyDown.
        /// </summary>
        protected virtual void OnComBoxKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
        /// <summary>
        /// 选中默认值。
        /// </summary>
        protected virtual void SetDefaultOnCheck()
        {
            // Replaces an empty selection with the first item when a blank is not allowed. With no
            // items nothing changes, so -1 remains and ValidateData can flag MustInput.
            if (Items.Count > 0 && SelectedIndex < 0)
            {
                if (_mustInput || _autoNullData || !_canClearSelect)
                {
                    SelectedIndex = 0;
                }
            }
        }
        protected virtual void SetEditReadOnly()
        {
            // The text is read-only if either flag is set, so turning off EditReadOnly has no
            // visible effect while ReadOnly is on.
            SetEditReadOnly(_readOnly || _editReadOnly);
        }
        #endregion || private methods
        #region private methods
        /// <summary>
        /// Repaints only when the computed color differs from the previous one. With a parent, the
        /// parent invalidates the control's bounds and children, which also covers the frame
        /// outside the client area.
        /// </summary>
        private void InvalidateBorder()
        {
            Color? old = _borderColor;
            _borderColor = BorderColorPaint.GetBorderColor(this, _entered, _mouseOver);
            if (_borderColor != old)
            {
                if (Parent == null)
                {
                    Invalidate();
                }
                else
                {
                    Parent.Invalidate(this.Bounds, true);
                }
            }
        }
        private void ReleaseChildWindow()
        {
            if (_childEdit != null)
            {
                _childEdit.ReleaseHandle();
                _childEdit = null;
            }
        }
        /// <summary>
        /// Changes the table itself, so every other control bound to the same DataTable sees the
        /// added or removed row.
        /// </summary>
        private void SetNullData(object dataSource, bool canRemove)
        {
            DataTable dt = dataSource as DataTable;
            if (dt == null)
            {
                return;
            }
            if (_autoNullData)
            {
                dt.Rows.InsertAt(dt.NewRow(), 0);
            }
            else
            {
                if (canRemove)
                {
                    dt.Rows.RemoveAt(0);
                }
            }
        }
        protected void SetEditReadOnly(bool readOnly)
        {
            if (_childEdit != null)
            {
                // A nonzero wParam such as -1 makes EM_SETREADONLY set the read-only style, and 0
                // clears it. Before the handle exists nothing is sent, and OnHandleCreated applies
                // the state later.
                WindowsAPI.SendMessage(_childEdit.Handle, Win32WndMessage.EM_SETREADONLY, (readOnly ? -1 : 0), 0);
            }
        }
        #endregion

        #region IDataVerifiable memebers
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置控件是否显示边框颜色。")]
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
        [Category("IDataVerifiable")]
        [DefaultValue(null)]
        [Description("获取或设置控件的项目名。")]
        public string CDItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }
        [Description("获取或设置控件是否必须选中项目。")]
        [Category("IDataVerifiable")]
        [DefaultValue(false)]
        public virtual bool MustInput
        {
            // Turning it on with no selection sets the error at once through ValidateData. The
            // extra border refresh runs only when turning it on with the alert shown.
            get { return _mustInput; }
            set
            {
                if (_mustInput != value)
                {
                    _mustInput = value;
                    ValidateData();
                    if (value && _showMustInputAlert)
                    {
                        InvalidateBorder();
                    }
                }
            }
        }
        [DefaultValue(InputErrorAlert.Validated)]
        [Description("获取或设置控件在验证输入错误时，如何提示。")]
        [Category("IDataVerifiable")]
        public InputErrorAlert InputErrorAlert
        {
            get { return _errorAlert; }
            set
            {
                if (_errorAlert != value)
                {
                    _errorAlert = value;
                    InvalidateBorder();
                }
            }
        }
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
                    InvalidateBorder();
                }
            }
        }
        [DefaultValue(true)]
        [Category("IDataVerifiable")]
        [Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
        public bool CanLostFocusOnError
        {
            get { return _canLostFocusOnError; }
            set { _canLostFocusOnError = value; }
        }
        [Category("IDataVerifiable")]
        [Description("获取控件校验时是否有错误。")]
        [DefaultValue(false)]
        public bool HasError
        {
            // True when either the validation error or a custom error is set.
            get { return _hasCustomerError || _hasError; }
        }
        [Category("IDataVerifiable")]
        [DefaultValue(ControlErrorCode.DKC_0000)]
        [Description("获取控件校验时的错误编码。")]
        public ControlErrorCode ErrorCode
        {
            get
            {
                if (_hasCustomerError)
                {
                    return ControlErrorCode.DKC_C001;
                }
                return _errorCode;
            }
        }
        [DefaultValue(null)]
        [Description("获取控件校验时的错误编码。")]
        [Category("IDataVerifiable")]
        public string ErrorMessage
        {
            get
            {
                if (_hasCustomerError)
                {
                    return _customerErrorMessage;
                }
                return _errorMessage;
            }
        }
        /// <summary>
        /// Notifies when either the flag or the message differs, so changing only the message of an
        /// active error still raises HasErrorChanged.
        /// </summary>
        public virtual void SetCustomerError(bool hasError, string errorMessage)
        {
            if (_hasCustomerError != hasError || _customerErrorMessage != errorMessage)
            {
                _hasCustomerError = hasError;
                _customerErrorMessage = errorMessage;
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }
        public virtual void ClearCustomerError()
        {
            SetCustomerError(false, null);
        }
        /// <summary>
        /// The only built-in check is MustInput with SelectedIndex -1, and CDItemName fills the
        /// error description. Any other case clears the validation error but leaves a custom error
        /// in place.
        /// </summary>
        public virtual bool ValidateData()
        {
            if (_mustInput && SelectedIndex < 0)
            {
                SetError(true, ControlErrorCode.DKC_0001, _itemName);
                return false;
            }
            ClearError();
            return true;
        }
        /// <summary>
        /// The text is cleared first. If there are items, the selection then goes to 0 or -1 by the
        /// same rule as SetDefaultOnCheck; with no items only the text changes.
        /// </summary>
        public virtual void ClearValue()
        {
            Text = null;
            if (Items.Count > 0)
            {
                if (_mustInput || _autoNullData || !_canClearSelect)
                {
                    SelectedIndex = 0;
                }
                else
                {
                    SelectedIndex = -1;
                }
            }
        }
        #endregion
        #region protected memebers
        /// <summary>
        /// Only a change of flag or code rebuilds the message and notifies, so the same code with
        /// different args keeps the old message. When args are given, the code's description is
        /// used as a format string. With CDItemName null, args holds one null element, which
        /// string.Format shows as empty text.
        /// </summary>
        protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
        {
            if (_hasError != hasError || _errorCode != code)
            {
                _hasError = hasError;
                _errorCode = code;
                if (args != null && args.Length > 0)
                {
                    _errorMessage = string.Format(EnumEx.GetDescription(code, true), args);
                }
                else
                {
                    _errorMessage = EnumEx.GetDescription(code, true);
                }
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }
        protected void ClearError()
        {
            SetError(false, ControlErrorCode.DKC_0000);
        }
        /// <summary>
        /// 开始异步线程
        /// </summary>
        public virtual void BeginAsync(ref bool doFocus)
        {
            // If the caller asks to focus and this control already has focus, the request is taken
            // over: doFocus is cleared for the caller, and EndAsync calls Focus instead. ReadOnly
            // is saved and then forced on, which blocks input and raises ReadOnlyChanged if it was
            // off.
            _asyncBeginFocused = false;
            if (doFocus && this.Focused)
            {
                _asyncBeginFocused = true;
                doFocus = false;
            }
            _asyncBeginStatus = ReadOnly;
            ReadOnly = true;
        }
        /// <summary>
        /// 异步线程结束
        /// </summary>
        public virtual void EndAsync()
        {
            // Restores the ReadOnly value saved by BeginAsync, raising ReadOnlyChanged if it
            // differs, then gives focus back only if BeginAsync took over the focus request.
            ReadOnly = _asyncBeginStatus;
            if (_asyncBeginFocused)
            {
                Focus();
            }
        }
        #endregion
    }
}
