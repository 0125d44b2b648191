/*
 * A search box that pairs a text box with a button; the button opens a dialog supplied by the
 * overridable CreatSearchForm, and when that dialog closes with OK its CheckedData table becomes
 * the current selection and the box text is rebuilt from the DisplayMember column. The _valueFrom
 * field records where the current value came from: user typing, InitValue, or the dialog. Most
 * Checked* getters return null unless that source is the dialog. The _resetText flag keeps
 * programmatic text writes from being taken as typing. Validation settings are pushed to, and
 * error state is read from, each IDataVerifiable in _queryControls. BeginAsync and EndAsync force
 * ReadOnly for the length of an operation, then restore it together with focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 选择框。
    /// </summary>
    [ToolboxBitmap(typeof(ScbSearchBox), "ToolboxBitmap.SearchBox_00.bmp")]
    [DefaultEvent("SelectedItemChanged")]
    [DefaultProperty("SearchText")]
    public partial class ScbSearchBox : UserControl, IDKControl, IDataVerifiable, IMustInput, IAsyncControl
    {
        #region 事件...
        #region 值改变...

        /// <summary>
        /// 当 HasError 属性的值更改时发生。
        /// </summary>
        [Description("当 HasError 属性的值更改时发生。")]
        [Category("CustomerEx")]
        public event EventHandler HasErrorChanged
        {
            // Handlers live in the inherited Events list under a private static key, so the
            // control needs no delegate field for this event; the add, remove and raise paths must
            // all use the same key object.
            add { Events.AddHandler(EventHasErrorChanged, value); }
            remove { Events.RemoveHandler(EventHasErrorChanged, value); }
        }
        private static readonly object EventHasErrorChanged = new object();

        /// <summary>
        /// 引发 HasErrorChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected virtual void OnHasErrorChanged(EventArgs e)
        {
            // The lookup yields null when no handler is attached. This method is called from
            // SetCustomerError and SetError, and only when their change test finds the flag,
            // message or code actually differs.
            EventHandler handler = (EventHandler)Events[EventHasErrorChanged];
            if (handler != null)
                handler(this, e);
        }

        #endregion
        #region ReadOnlyChanged...
        /// <summary>
        /// 当 ReadOnly 属性的值更改时发生。
        /// </summary>
        [Description("当 ReadOnly 属性的值更改时发生。")]
        [Category("CustomerEx")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(EventReadOnlyChanged, value); }
            remove { Events.RemoveHandler(EventReadOnlyChanged, value); }
        }
        private static readonly object EventReadOnlyChanged = new object();

        /// <summary>
        /// 引发 ReadOnlyChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected virtual void OnReadOnlyChanged(EventArgs e)
        {
            // Raised by the ReadOnly setter only after SetReadOnly has applied the new value, so
            // handlers already see the updated text box and button state.
            EventHandler handler = Events[EventReadOnlyChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion
        #region EditReadOnlyChanged...
        /// <summary>
        /// 当 EditReadOnly 属性的值更改时发生。
        /// </summary>
        [Description("当 EditReadOnly 属性的值更改时发生。")]
        [Category("CustomerEx")]
        public event EventHandler EditReadOnlyChanged
        {
            add { Events.AddHandler(EventEditReadOnlyChanged, value); }
            remove { Events.RemoveHandler(EventEditReadOnlyChanged, value); }
        }
        private static readonly object EventEditReadOnlyChanged = new object();

        /// <summary>
        /// 引发 EditReadOnlyChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected virtual void OnEditReadOnlyChanged(EventArgs e)
        {
            // Raised by the EditReadOnly setter after SetEditReadOnly. It also fires when
            // switching MultiSelect on forces EditReadOnly from false to true.
            EventHandler handler = Events[EventEditReadOnlyChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }
        #endregion
        #region SearchedItemChanged...
        /// <summary>
        /// 当 SearchedItem 属性的值更改时发生。
        /// </summary>
        [Description("当 SearchedItem 属性的值更改时发生。")]
        [Category("CustomerEx")]
        public event EventHandler SearchedItemChanged
        {
            add { Events.AddHandler(EventSearchedItemChanged, value); }
            remove { Events.RemoveHandler(EventSearchedItemChanged, value); }
        }
        private static readonly object EventSearchedItemChanged = new object();

        /// <summary>
        /// 引发 SearchedItemChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected virtual void OnSearchedItemChanged(EventArgs e)
        {
            // Raised from OnSearchFormClosed after an OK selection with rows, and from ClearValue
            // only when it empties a table that had rows.
            EventHandler handler = Events[EventSearchedItemChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }
        #endregion
        #region TextValueChanged...
        /// <summary>
        /// 当查询文本框的文本更改时发生。
        /// </summary>
        public event TextBoxChangedHandle TextValueChanged;

        /// <summary>
        /// 处理查询文本框的文本更改，引发 TextValueChanged 事件。
        /// </summary>
        /// <param name="sender">事件源。</param>
        /// <param name="e">事件参数。</param>
        private void txtCondition1_TextChanged(object sender, EventArgs e)
        {
            // InitializeComponent wires this handler before the constructor adds
            // Condition_TextChanged to the same event, so TextValueChanged subscribers run while
            // ValueFrom still holds its previous source. It also fires for programmatic writes
            // such as InitValue, ResetDisplayText and the Text setter.
            if (TextValueChanged != null)
                TextValueChanged(this, new TextChangeEventArgs(txtCondition1.Text));
        }
        #endregion
        #endregion

        #region 字段...
        /// <summary>
        /// 查询窗体。
        /// </summary>
        protected ISearchBoxForm _searchForm = null;

        /// <summary>
        /// 是否多选。
        /// </summary>
        private bool _multiSelect = false;

        /// <summary>
        /// 编辑只读。
        /// </summary>
        private bool _editReadOnly = true;

        /// <summary>
        /// 是否只读。
        /// </summary>
        private bool _readOnly = false;

        /// <summary>
        /// 显示属性。
        /// </summary>
        private string _displayMember = string.Empty;

        /// <summary>
        /// 值属性。
        /// </summary>
        private string _valueMember = string.Empty;

        /// <summary>
        /// 选择项目的主键值
        /// </summary>
        protected int _searchedPKMember;

        /// <summary>
        /// 值的来源。
        /// </summary>
        private SearchBoxValueFrom _valueFrom = SearchBoxValueFrom.UserInput;

        /// <summary>
        /// 数据范围权限类型。
        /// </summary>
        private PurviewType _purviewType = PurviewType.None;

        /// <summary>
        /// 初始设置的文本值。
        /// </summary>
        private string _initText = null;

        /// <summary>
        /// 初始设置的值。
        /// </summary>
        private object _initValue = null;

        /// <summary>
        /// 查询的结果数据。
        /// </summary>
        protected DataTable _checkedData = null;

        /// <summary>
        /// 控件与查询对话框连接标记。
        /// </summary>
        protected bool _resetText = false;
        #endregion

        #region 构造函数...
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isInitControls">是否初始化控件</param>
        public ScbSearchBox(bool isInitControls = true)
        {
            // InitializeComponent has to run first, because it creates txtCondition1 and
            // btnSearch, which every later step registers or subscribes to.
            InitializeComponent();

            CommonSetting.InitControls(this);

            // InitQueryControls puts txtCondition1 into _queryControls. When false is passed, the
            // list stays empty: validation settings reach no child, HasError falls back to the
            // local flags, and ValidateData returns true.
            if (isInitControls) InitQueryControls();

            // CreatSearchForm is virtual and is called here, so an override runs before any
            // derived constructor body. The base version returns null, and in that case
            // ShowSearchForm does nothing, FormText reads as empty, and PKMember and Properties
            // read as null.
            _searchForm = CreatSearchForm();
            if (_searchForm != null)
            {
                // Closing the dialog is the only way its selection comes back: this subscription
                // routes the close to OnSearchFormClosed, which reads DialogResult and
                // CheckedData.
                _searchForm.FormClosed += SearchBoxForm_FormClosed;
            }
            // This handler is subscribed after the designer's one, so it runs second on each text
            // change. Unless _resetText is set, it switches ValueFrom to UserInput.
            txtCondition1.TextChanged += Condition_TextChanged;

            // Backspace and Delete are routed to Condition_KeyDown. When the box cannot be edited
            // but the control is not read-only, those keys clear the whole selection.
            txtCondition1.KeyDown += new KeyEventHandler(Condition_KeyDown);
        }
        #endregion

        #region 属性...
        #region ...公共属性
        /// <summary>
        /// 获取或设置查询的数据集。
        /// </summary>
        [DefaultValue(null), Description("设置或获取选定的数据")]
        public virtual DataTable CheckedData
        {
            get { return _checkedData; }
            // The setter swaps the table reference only. It does not change ValueFrom, raise
            // SearchedItemChanged or rewrite the box text, so the Checked* getters still return
            // null until ValueFrom is SearchForm.
            set { _checkedData = value; }
        }

        /// <summary>
        /// 获取或设置查询窗体的标题文本。
        /// </summary>
        [DefaultValue("")]
        public virtual string FormText
        {
            get
            {
                // With no dialog the title reads as an empty string, and writes are dropped.
                if (_searchForm == null)
                {
                    return string.Empty;
                }
                return _searchForm.Text;
            }
            set
            {
                if (_searchForm == null)
                {
                    return;
                }
                _searchForm.Text = value;
            }
        }

        /// <summary>
        /// 获取或设置查询条件（多选时，不能设置）。
        /// </summary>
        [Description("获取或设置查询条件（多选时，不能设置）。")]
        [Category("CustomerEx")]
        [DefaultValue("")]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return txtCondition1.Text;
            }
            set
            {
                // In multi-select mode writes are ignored. In single mode the write raises
                // TextChanged with _resetText false, so ValueFrom becomes UserInput.
                if (!MultiSelect)
                    txtCondition1.Text = value;
            }
        }

        /// <summary>
        /// 获取条件控件
        /// </summary>
        public TextBox Condition
        {
            // Setting ReadOnly directly on the returned box leaves _readOnly and _editReadOnly
            // unchanged, and the next SetEditReadOnly call overwrites it.
            get { return txtCondition1; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示文本框中的文本是否为只读。
        /// </summary>
        [Description("获取或设置一个值，该值指示文本框中的文本是否为只读。")]
        [Category("CustomerEx")]
        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                // With the change guard, assigning the current value neither recomputes the child
                // state nor raises ReadOnlyChanged.
                if (this._readOnly != value)
                {
                    this._readOnly = value;
                    // SetReadOnly makes the box read-only when EditReadOnly or ReadOnly is true,
                    // and disables the button while ReadOnly is true.
                    SetReadOnly();
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示文本框中的文本是否为只读。
        /// </summary>
        [Description("获取或设置一个值，该值指示文本框中的文本是否为只读。")]
        [Category("CustomerEx")]
        [DefaultValue(true)]
        public virtual bool EditReadOnly
        {
            get
            {
                // Multi-select forces edit-read-only and stores it in _editReadOnly. Turning
                // MultiSelect off later therefore leaves EditReadOnly true until it is set to
                // false explicitly.
                if (MultiSelect)
                {
                    _editReadOnly = true;
                }
                return _editReadOnly;
            }
            set
            {
                if (MultiSelect)
                {
                    // Example: with MultiSelect true, assigning false is coerced to true; if the
                    // field is already true, nothing changes and no event fires.
                    value = true;
                }
                if (this._editReadOnly != value)
                {
                    this._editReadOnly = value;
                    SetEditReadOnly();
                    OnEditReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取或设置控件的显示的属性。
        /// </summary>
        [Description("获取或设置控件的显示的属性。")]
        [Category("CustomerEx")]
        [DefaultValue("")]
        public virtual string DisplayMember
        {
            get
            {
                return this._displayMember;
            }
            set
            {
                // Null becomes empty, so the comparison works and Columns.Contains receives a
                // string. An empty name matches no column, so the display getters yield null and
                // the box shows empty text.
                if (value == null)
                {
                    value = string.Empty;
                }

                if (this._displayMember != value)
                {
                    this._displayMember = value;
                    // ResetDisplayText writes CheckedText into the box under _resetText. When
                    // ValueFrom is not SearchForm, CheckedText is null, so renaming the display
                    // column empties the box, while ValueFrom keeps its old value.
                    ResetDisplayText();
                }
            }
        }

        /// <summary>
        /// 获取或设置一个属性，该属性将用作控件中的项的实际值。
        /// </summary>
        [Description("获取或设置一个属性，该属性将用作控件中的项的实际值。")]
        [Category("CustomerEx")]
        [DefaultValue("")]
        public virtual string ValueMember
        {
            get
            {
                return this._valueMember;
            }
            set
            {
                // The setter has no change check and does not refresh the display. SearchedValue
                // and CheckedValues pick up the new column name on their next read.
                this._valueMember = value;
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示查询结果数据集中的主键。
        /// </summary>
        [Description("获取或设置一个值，该值指示查询结果数据集中的主键。")]
        [Category("CustomerEx")]
        [DefaultValue("")]
        public virtual string PKMember
        {
            get
            {
                // The key column name is stored only on the dialog; without one the getter returns
                // null.
                if (_searchForm != null)
                {
                    return _searchForm.PKMember;
                }
                return null;
            }
            // Only subclasses can choose the key column, and without a dialog the assignment is
            // discarded.
            protected set
            {
                if (_searchForm != null)
                {
                    _searchForm.PKMember = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否能够多项选择。
        /// </summary>
        [Description("获取或设置一个值，该值指示是否能够多项选择。")]
        [Category("CustomerEx")]
        [DefaultValue(false)]
        public virtual bool MultiSelect
        {
            get
            {
                // The dialog is treated as the source of truth: each read copies its MultiSelect
                // into the field, so a change made directly through SearchForm shows up here.
                if (_searchForm != null)
                {
                    _multiSelect = _searchForm.MultiSelect;
                }
                return _multiSelect;
            }
            set
            {
                // The change test compares against the cached field, which may be older than the
                // dialog's value if the getter has not been read since.
                if (this._multiSelect != value)
                {
                    this._multiSelect = value;
                    if (_searchForm != null)
                    {
                        _searchForm.MultiSelect = value;
                    }
                    // Only switching it on forces EditReadOnly; switching it off leaves
                    // EditReadOnly as it is.
                    if (value)
                    {
                        EditReadOnly = value;
                    }
                }
            }
        }
        /// <summary>
        /// 获取或设置限制查询的范围权限类型。
        /// </summary>
        [Description("获取或设置限制查询的范围权限类型。")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(PurviewType), "None")]
        public virtual PurviewType PurviewType
        {
            get
            {
                return _purviewType;
            }
            set
            {
                // Values cast from numbers outside the enum's defined members are ignored instead
                // of stored or forwarded.
                if (!Enum.IsDefined(typeof(PurviewType), value))
                    return;
                if (_purviewType != value)
                {
                    this._purviewType = value;
                    // The dialog receives the value so it can limit its query; the cached field
                    // keeps the value even when there is no dialog.
                    if (_searchForm != null)
                    {
                        this._searchForm.PurviewType = value;
                    }
                }
            }
        }

        /// <summary>
        /// 获取查询表单。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ISearchBoxForm SearchForm
        {
            // Null when CreatSearchForm returned null.
            get { return _searchForm; }
        }

        /// <summary>
        /// 获取数据来源。
        /// </summary>
        [Description("获取数据来源。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public SearchBoxValueFrom ValueFrom
        {
            get
            {
                // There is no setter: InitValue sets InitValue, OnSearchFormClosed sets SearchForm
                // after an OK with rows, and Condition_TextChanged sets UserInput.
                return this._valueFrom;
            }
        }

        /// <summary>
        /// 获取选择的项目。
        /// </summary>
        [Description("获取选择的项目。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public DataRow SearchedItem
        {
            get
            {
                // Unlike the Checked* getters, this one ignores ValueFrom, so after the user types
                // it still returns the first row of the last dialog result. In multi-select it
                // returns only the first row.
                if (_checkedData == null || _checkedData.Rows.Count == 0)
                {
                    return null;
                }
                return _checkedData.Rows[0];
            }
        }

        /// <summary>
        /// 获取选择的项目的ID值。
        /// </summary>
        [Description("获取选择的项目的ID值。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int SearchedPKMember
        {
            get
            {
                // If there are no rows or the key column is missing, the cached field comes back
                // unchanged, for example 0 after InitValue or ClearValue.
                if (_checkedData != null && _checkedData.Rows.Count > 0
                    && _checkedData.Columns.Contains(this.PKMember))
                {
                    // TryParse writes straight into the cached field. A DBNull cell or non-integer
                    // text produces 0, and that 0 is what later reads return until new data
                    // arrives.
                    int.TryParse(_checkedData.Rows[0][this.PKMember].ToString(), out _searchedPKMember);
                }
                return _searchedPKMember;
            }
            set
            {
                this._searchedPKMember = value;
            }
        }

        /// <summary>
        /// 获取选择的项目的值。
        /// </summary>
        [Description("获取选择的项目的值。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public object SearchedValue
        {
            get
            {
                // Falls back to the value passed to InitValue. Example: after InitValue("North",
                // 5) the table is null, so this returns 5. ClearValue nulls that fallback.
                if (_checkedData == null || _checkedData.Rows.Count == 0
                    || !_checkedData.Columns.Contains(this._valueMember))
                {
                    return _initValue;
                }
                return _checkedData.Rows[0][this._valueMember];
            }

        }

        /// <summary>
        /// 获取选择的项目的文本表示形式。
        /// </summary>
        [Description("获取选择的项目的文本表示形式。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string SearchedText
        {
            get
            {
                // The result depends on the value's source: InitValue returns the stored text,
                // UserInput returns null even while the box holds typed text, and SearchForm
                // formats the first row's display column.
                if (_valueFrom == SearchBoxValueFrom.InitValue)
                {
                    return this._initText;
                }
                else if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                else if (_checkedData == null || _checkedData.Rows.Count == 0
                             || !_checkedData.Columns.Contains(this._displayMember))
                {
                    return null;
                }
                // With the base FormatDisplay, a DBNull cell gives an empty string.
                return FormatDisplay(_checkedData.Rows[0][this._displayMember]);

            }
        }

        /// <summary>
        /// 获取选择的项目。
        /// </summary>
        [Description("获取选择的项目。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public DataTable CheckedItems
        {
            get
            {
                // This gate is shared by the Checked* getters. Typing in the box switches
                // ValueFrom to UserInput, which hides the last dialog result without discarding
                // the table.
                if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                return _checkedData;
            }
        }

        /// <summary>
        /// 获取选定的项目的值。
        /// </summary>
        [Description("获取选定的项目的值。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public object[] CheckedValues
        {
            get
            {
                if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                if (_checkedData == null || _checkedData.Rows.Count == 0
                    || !_checkedData.Columns.Contains(this._valueMember))
                {
                    return null;
                }
                // One entry per row, in table order, read from the ValueMember column.
                var result = new object[_checkedData.Rows.Count];
                for (var i = 0; i < _checkedData.Rows.Count; i++)
                {
                    result[i] = _checkedData.Rows[i][this._valueMember];
                }
                return result;
            }
        }

        /// <summary>
        /// 获取选定的项目的值，用【,】隔开。
        /// </summary>
        [Description("获取选定的项目的值，用【,】隔开。")]
        [Category("CustomerEx")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string CheckedValue
        {
            get
            {
                if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                var checkedValues = CheckedValues;
                // Null is returned when the value did not come from the dialog, but an empty
                // string when it did and there are no rows or no ValueMember column, so callers
                // can tell the two apart.
                if (checkedValues == null)
                {
                    return string.Empty;
                }
                // Joined with a bare comma; rows whose values are 3 and 7 give "3,7".
                return string.Join(",", checkedValues);
            }

        }

        /// <summary>
        /// 获取选定的项目的ID。
        /// </summary>
        [Description("获取选定的项目的ID。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public object[] CheckedPKMembers
        {
            get
            {
                if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                // The key column name comes from the dialog through PKMember.
                if (_checkedData == null || _checkedData.Rows.Count == 0
                    || !_checkedData.Columns.Contains(this.PKMember))
                {
                    return null;
                }
                var result = new object[_checkedData.Rows.Count];
                for (var i = 0; i < _checkedData.Rows.Count; i++)
                {
                    result[i] = _checkedData.Rows[i][this.PKMember];
                }
                return result;
            }

        }

        /// <summary>
        /// 获取选定的项目的ID，用【,】隔开。
        /// </summary>
        [Description("获取选定的项目的ID，用【,】隔开。")]
        [Category("CustomerEx")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string CheckedPKMember
        {
            get
            {
                if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                var checkedValues = CheckedPKMembers;
                if (checkedValues == null)
                {
                    return string.Empty;
                }
                // Joined like CheckedValue; key values 12 and 40 give "12,40".
                return string.Join(",", checkedValues);
            }

        }

        /// <summary>
        /// 获取选定的项目的文本表示形式。
        /// </summary>
        [Description("获取选定的项目的文本表示形式。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string[] CheckedTexts
        {
            get
            {
                if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                if (_checkedData == null || _checkedData.Rows.Count == 0
                    || !_checkedData.Columns.Contains(this._displayMember))
                {
                    return null;
                }
                var result = new string[_checkedData.Rows.Count];
                for (var i = 0; i < _checkedData.Rows.Count; i++)
                {
                    // Each cell goes through FormatDisplay, so an override changes both this array
                    // and the text written into the box.
                    result[i] = FormatDisplay(_checkedData.Rows[i][this._displayMember]);
                }
                return result;
            }
        }

        /// <summary>
        /// 获取选定的项目的文本表示形式，用【,】隔开。
        /// </summary>
        [Description("获取选定的项目的文本表示形式，用【,】隔开。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string CheckedText
        {
            get
            {
                if (_valueFrom != SearchBoxValueFrom.SearchForm)
                {
                    return null;
                }
                var checkedValues = CheckedTexts;
                if (checkedValues == null)
                {
                    return string.Empty;
                }
                // Joined with a comma and a space, unlike the value and key strings. Texts "North"
                // and "South" give "North, South", and ResetDisplayText writes exactly this into
                // the box.
                return string.Join(", ", checkedValues);
            }
        }

        /// <summary>
        /// 获取或设置其他自定义属性。
        /// </summary>
        [Description("获取或设置其他自定义属性。")]
        [Category("CustomerEx")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ExtendedProperties Properties
        {
            get
            {
                // Null when there is no dialog.
                if (_searchForm == null)
                {
                    return null;
                }
                return _searchForm.Properties;
            }
        }

        /// <summary>
        /// 获取或设置控件四周绘制的边框的类型。
        /// </summary>
        [Description("获取或设置控件四周绘制的边框的类型。")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(BorderStyle), "None")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new BorderStyle BorderStyle
        {
            // The new keyword hides the inherited property, and its attributes keep it out of the
            // designer grid and out of serialized code.
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }
        /// <summary>
        /// The default matches the Transparent back color set in InitializeComponent, so the
        /// designer does not serialize it.
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        #endregion

        #region ...内部属性
        /// <summary>
        /// 初始化查询控件。
        /// </summary>
        protected virtual void InitQueryControls()
        {
            // The list field's initializer has already run when the constructor calls this, so
            // overrides can add more boxes. Every validation fan-out and error lookup walks this
            // list.
            _queryControls.Add(txtCondition1);
        }

        /// <summary>
        /// 查询控件集合
        /// </summary>
        protected List<TextBox> _queryControls = new List<TextBox>();
        #endregion
        #endregion

        #region ...IDataVerifiable成员...
        #region ...属性...

        #region ...ShowBorderColor
        private bool _showBorderColor = true;
        /// <summary>
        /// 获取或设置控件是否显示边框颜色。
        /// </summary>
        [Description("获取或设置控件是否显示边框颜色。")]
        [Category("IDataVerifiable")]
        [DefaultValue(true)]
        public bool ShowBorderColor
        {
            get
            {
                return _showBorderColor;
            }
            set
            {
                // Children are updated only when the value changes, so a child changed directly
                // can disagree until the value here flips.
                if (_showBorderColor != value)
                {
                    this._showBorderColor = value;
                    foreach (var control in _queryControls)
                    {
                        // Only children implementing IDataVerifiable receive the setting; a plain
                        // TextBox in the list is skipped.
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            ctrl.ShowBorderColor = value;
                        }
                    }
                }
            }
        }
        #endregion

        #region ...ItemName
        private string _itemName = null;
        /// <summary>
        /// 获取或设置控件的项目名。
        /// </summary>
        [Description("获取或设置控件的项目名。")]
        [Category("IDataVerifiable")]
        [DefaultValue(null)]
        public string CDItemName
        {
            get
            {
                return _itemName;
            }
            set
            {
                // There is no change guard, so each assignment pushes the name to the children
                // again.
                this._itemName = value;
                foreach (var control in _queryControls)
                {
                    if (control is IDataVerifiable)
                    {
                        var ctrl = control as IDataVerifiable;
                        ctrl.CDItemName = value;
                    }
                }
            }
        }
        #endregion

        #region ...MustInput
        private bool _mustInput = false;
        /// <summary>
        /// 获取或设置控件是否必须选中项目。
        /// </summary>
        [Description("获取或设置控件是否必须选中项目。")]
        [Category("IDataVerifiable")]
        [DefaultValue(false)]
        public bool MustInput
        {
            get
            {
                return _mustInput;
            }
            set
            {
                if (_mustInput != value)
                {
                    // Same fan-out as ShowBorderColor: the flag is stored locally and copied to
                    // each IDataVerifiable child when it changes.
                    _mustInput = value;
                    foreach (var control in _queryControls)
                    {
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            ctrl.MustInput = value;
                        }
                    }
                }
            }
        }
        #endregion

        #region ...InputErrorAlert
        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
        /// <summary>
        /// 获取或设置控件在验证输入错误时，如何提示。
        /// </summary>
        [Description("获取或设置控件在验证输入错误时，如何提示。")]
        [Category("IDataVerifiable")]
        [DefaultValue(typeof(InputErrorAlert), "Validated")]
        public InputErrorAlert InputErrorAlert
        {
            get
            {
                return _errorAlert;
            }
            set
            {
                if (_errorAlert != value)
                {
                    // The alert mode is stored and copied to IDataVerifiable children only when it
                    // changes.
                    _errorAlert = value;
                    foreach (var control in _queryControls)
                    {
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            ctrl.InputErrorAlert = value;
                        }
                    }
                }
            }
        }
        #endregion

        #region ...ShowMustInputAlert
        private bool _showMustInputAlert = true;
        /// <summary>
        /// 获取或设置控件是否显示必须输入项目提示。
        /// </summary>
        [Description("获取或设置控件是否显示必须输入项目提示。")]
        [Category("IDataVerifiable")]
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
                    // Copied to the children under the same change guard as the other validation
                    // settings.
                    _showMustInputAlert = value;
                    foreach (var control in _queryControls)
                    {
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            ctrl.ShowMustInputAlert = value;
                        }
                    }
                }
            }
        }
        #endregion

        #region ...CanLostFocusOnError
        private bool _canLostFocusOnError = true;
        /// <summary>
        /// 获取或设置当验证不通过时，控件是否可以失去焦点。
        /// </summary>
        [Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
        [Category("IDataVerifiable")]
        [DefaultValue(true)]
        public bool CanLostFocusOnError
        {
            get
            {
                return _canLostFocusOnError;
            }
            set
            {
                if (_canLostFocusOnError != value)
                {
                    // Copied to the children only when the value changes.
                    _canLostFocusOnError = value;
                    foreach (var control in _queryControls)
                    {
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            ctrl.CanLostFocusOnError = value;
                        }
                    }
                }
            }
        }
        #endregion

        #region ...HasError
        private bool _hasError = false;
        /// <summary>
        /// Two separate error sources: _hasError is set through SetError and _hasCustomerError
        /// through SetCustomerError.
        /// </summary>
        private bool _hasCustomerError = false;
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
                // A custom error set through SetCustomerError takes priority over errors from the
                // child controls, then the _hasError flag set by SetError.
                if (_hasCustomerError)
                {
                    return _hasCustomerError;
                }
                else
                {
                    // The first child reporting an error makes this true; only then does the
                    // control's own SetError flag decide.
                    foreach (var control in _queryControls)
                    {
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            if (ctrl.HasError)
                            {
                                return true;
                            }
                        }
                    }
                    return _hasError;
                }
            }
        }
        #endregion
        /// <summary>
        /// ClearError resets the code to this same starting value.
        /// </summary>
        private ControlErrorCode _errorCode = ControlErrorCode.DKC_0000;
        /// <summary>
        /// 获取控件校验时的错误编码。
        /// </summary>
        [Description("获取控件校验时的错误编码。")]
        [Category("IDataVerifiable")]
        [DefaultValue(typeof(ControlErrorCode), "DKC_0000")]
        public ControlErrorCode ErrorCode
        {
            get
            {
                if (_hasCustomerError)
                {
                    // A custom error always reports DKC_C001, whatever message was set.
                    return ControlErrorCode.DKC_C001;
                }
                else
                {
                    foreach (var control in _queryControls)
                    {
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            if (ctrl.HasError)
                            {
                                // The code comes from the same first erroring child that HasError
                                // checks, so HasError, ErrorCode and ErrorMessage agree while the
                                // children stay unchanged.
                                return ctrl.ErrorCode;
                            }
                        }
                    }
                    return _errorCode;
                }
            }
        }

        #region ...ErrorMessage
        private string _errorMessage = null;
        private string _customerErrorMessage = null;
        /// <summary>
        /// 获取控件校验时的错误信息。
        /// </summary>
        [Description("获取控件校验时的错误编码。")]
        [Category("IDataVerifiable")]
        [DefaultValue(null)]
        public string ErrorMessage
        {
            get
            {
                if (_hasCustomerError)
                {
                    // The custom message is returned even if a child also has an error, matching
                    // the priority used by HasError.
                    return _customerErrorMessage;
                }
                else
                {
                    foreach (var control in _queryControls)
                    {
                        if (control is IDataVerifiable)
                        {
                            var ctrl = control as IDataVerifiable;
                            if (ctrl.HasError)
                            {
                                return ctrl.ErrorMessage;
                            }
                        }
                    }
                    return _errorMessage;
                }
            }
        }
        #endregion

        #endregion

        #region ...方法...
        /// <summary>
        /// 设置自定义的错误信息。
        /// </summary>
        /// <param name="hasError">是否校验时有错误。</param>
        /// <param name="errorMessage">自定义错误信息。</param>
        public virtual void SetCustomerError(bool hasError, string errorMessage)
        {
            // The flag and message are both tested, so changing only the message while the error
            // stays true still raises HasErrorChanged.
            if (_hasCustomerError != hasError || _customerErrorMessage != errorMessage)
            {
                _hasCustomerError = hasError;
                _customerErrorMessage = errorMessage;
                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除自定义的错误信息。
        /// </summary>
        public virtual void ClearCustomerError()
        {
            // Clearing through SetCustomerError raises HasErrorChanged only if a custom error or
            // message was present.
            SetCustomerError(false, null);
        }

        /// <summary>
        /// 校验数据正确性。
        /// </summary>
        /// <returns>返回是否通过校验。</returns>
        public virtual bool ValidateData()
        {
            bool validate = true;
            foreach (var control in _queryControls)
            {
                if (control is IDataVerifiable)
                {
                    var ctrl = control as IDataVerifiable;
                    // The && short-circuits: once one child fails, later children's ValidateData
                    // is not called. With two children where the first fails, the second is not
                    // validated.
                    validate = validate && ctrl.ValidateData();
                }
            }
            // Returns true when no child implements IDataVerifiable.
            return validate;
        }

        /// <summary>
        /// 清除控件的值。
        /// </summary>
        public virtual void ClearValue()
        {
            foreach (var control in _queryControls)
            {
                if (control is IDataVerifiable)
                {
                    var ctrl = control as IDataVerifiable;
                    ctrl.ClearValue();
                }
            }
            // Clear empties the stored table in place, keeping its columns. After
            // OnSearchFormClosed that table is the object the dialog's CheckedData returned.
            if (_checkedData != null && _checkedData.Rows.Count > 0)
            {
                _checkedData.Clear();
                // The event fires only when rows were removed, so clearing an already empty
                // selection is silent.
                OnSearchedItemChanged(EventArgs.Empty);
            }
            // Goes through the setter to reset the cached key to 0.
            this.SearchedPKMember = 0;
            // The InitValue pair goes too, so SearchedValue and SearchedText no longer return it.
            _initText = null;
            _initValue = null;
        }

        /// <summary>
        /// 设置错误。
        /// </summary>
        /// <param name="hasError">是否校验时有错误。</param>
        /// <param name="code">错误编码。</param>
        /// <param name="args">格式化消息的参数。</param>
        protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
        {
            // Only the flag and code are compared. A call with the same flag and code but
            // different args keeps the earlier message.
            if (_hasError != hasError || _errorCode != code)
            {
                _hasError = hasError;
                _errorCode = code;
                if (args != null && args.Length > 0)
                {
                    // The code's enum description serves as the format string for args.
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

        /// <summary>
        /// 清除错误。
        /// </summary>
        protected void ClearError()
        {
            // Passing no args makes the message the plain description of DKC_0000.
            SetError(false, ControlErrorCode.DKC_0000);
        }

        private void InvalidateBorder()
        {
        }
        #endregion
        #endregion

        #region ...公共方法...

        /// <summary>
        /// 显示查询窗体。
        /// </summary>
        public virtual void ShowSearchForm()
        {
            // With no dialog the button does nothing.
            if (_searchForm == null)
            {
                return;
            }
            // Conditions are passed only when the text came from typing; after a selection or
            // InitValue the dialog opens with whatever conditions it already held.
            if (ValueFrom == SearchBoxValueFrom.UserInput)
            {
                // Example: DisplayMember "ItemCode" upper-cases to "ITEMCODE", which ends with
                // CODE, so the conditions are the text and an empty string; "ItemName" sends the
                // text alone. DisplayMember is never null because its setter normalizes null.
                string idx = DisplayMember.ToUpper();
                if (idx.EndsWith("CODE"))
                {
                    SearchForm.SetConditions(new object[] { txtCondition1.Text, "" });
                }
                else
                {
                    SearchForm.SetConditions(new object[] { txtCondition1.Text });
                }
            }
            // The selection is not taken from this call; it comes back through the FormClosed
            // subscription.
            _searchForm.Show();
        }

        /// <summary>
        /// 初始化值。
        /// </summary>
        /// <param name="text">显示的值。</param>
        /// <param name="value">实际内容的值。</param>
        public virtual void InitValue(string text, object value)
        {
            // Stores the pair that SearchedText and SearchedValue fall back to; no
            // SearchedItemChanged event is raised.
            _initText = text;
            _initValue = value;
            // Dropping the reference leaves the earlier table object untouched, unlike ClearValue,
            // which empties it.
            _checkedData = null;
            _searchedPKMember = 0;
            // This write raises TextChanged, and Condition_TextChanged sets ValueFrom to
            // UserInput. The next line must come after it, or the source would end up as
            // UserInput.
            txtCondition1.Text = text;
            _valueFrom = SearchBoxValueFrom.InitValue;
        }
        #endregion

        #region ...受保护或私有方法...

        /// <summary>
        /// 创建查询窗体。
        /// </summary>
        /// <returns></returns>
        protected virtual ISearchBoxForm CreatSearchForm()
        {
            // The base control has no dialog. An override supplies one, and null disables every
            // dialog-dependent feature.
            return null;
        }

        #region 查询窗口关闭
        /// <summary>
        /// 查询选择对话框关闭，处理关闭逻辑。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSearchFormClosed(FormClosedEventArgs e)
        {
            // Without a dialog there is nothing to read.
            if (_searchForm == null)
            {
                return;
            }
            // RefreshData is called on every close, whatever the dialog result.
            _searchForm.RefreshData();
            // Cancel or any other result leaves the selection, the text and ValueFrom unchanged.
            if (_searchForm.DialogResult == DialogResult.OK)
            {
                // The dialog's table is kept by reference.
                this._checkedData = _searchForm.CheckedData;
                if (_checkedData == null || _checkedData.Rows.Count == 0)
                {
                    // An OK with no rows clears the control. Because the table has no rows,
                    // ClearValue raises no SearchedItemChanged here.
                    ClearValue();
                    return;
                }
                // ValueFrom must be SearchForm before ResetDisplayText, because CheckedText
                // returns null for any other source.
                this._valueFrom = SearchBoxValueFrom.SearchForm;
                ResetDisplayText();
                this._valueFrom = SearchBoxValueFrom.SearchForm;
                // Raised after both the data and the box text are updated, so handlers see a
                // consistent state.
                OnSearchedItemChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 重置显示的文本。
        /// </summary>
        protected virtual void ResetDisplayText()
        {
            // The flag makes Condition_TextChanged keep the current ValueFrom during the write;
            // TextValueChanged still fires.
            _resetText = true;
            txtCondition1.Text = CheckedText;
            _resetText = false;
        }

        /// <summary>
        /// 格式化显示的文本。
        /// </summary>
        /// <param name="value">原始值。</param>
        /// <returns>格式化后的值。</returns>
        protected virtual string FormatDisplay(object value)
        {
            // DataRow cells hold DBNull rather than null for missing values, and DBNull converts
            // to an empty string.
            return value.ToString();
        }
        #endregion

        /// <summary>
        /// 设置控件的编辑只读属性。
        /// </summary>
        protected virtual void SetEditReadOnly()
        {
            // Example: EditReadOnly false with ReadOnly true still gives a read-only box; the box
            // is editable only when both are false.
            txtCondition1.ReadOnly = EditReadOnly || _readOnly;
        }

        /// <summary>
        /// 设置控件的只读属性。
        /// </summary>
        private void SetReadOnly()
        {
            SetEditReadOnly();
            // The button is disabled only by ReadOnly; EditReadOnly leaves it usable, so a
            // selection can still be made through the dialog.
            this.btnSearch.Enabled = !_readOnly;
        }
        #endregion

        #region 事件处理
        #region 查询文本框
        protected void Condition_KeyDown(object sender, KeyEventArgs e)
        {
            // Applies when typing is blocked but the control is not read-only. When EditReadOnly
            // is false these keys edit text normally, and when ReadOnly is true they do nothing
            // here.
            if (EditReadOnly && !_readOnly)
            {
                // A single Backspace or Delete clears the entire selection rather than one
                // character.
                if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
                {
                    this.ClearValue();
                }
            }
        }

        protected void Condition_TextChanged(object sender, EventArgs e)
        {
            // Writes made by ResetDisplayText keep the current source.
            if (_resetText)
            {
                return;
            }
            // Any other change, including Text setter writes and key edits, marks the value as
            // user input, hiding dialog results from the Checked* getters.
            this._valueFrom = SearchBoxValueFrom.UserInput;
        }
        #endregion
        #region 查询对话框
        /// <summary>
        /// 处理查询窗体关闭事件。
        /// </summary>
        /// <param name="sender">关闭对象。</param>
        /// <param name="e">事件参数。</param>
        protected void SearchBoxForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Forwards to the virtual method so subclasses can change how a closed dialog is
            // handled.
            OnSearchFormClosed(e);
        }
        #endregion
        #region 查询按钮
        /// <summary>
        /// 按钮的查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Opening goes through the virtual ShowSearchForm, so overrides also apply to button
            // clicks.
            ShowSearchForm();
        }
        #endregion

        #endregion
        #region IDKControl 成员

        private bool _asyncBeginStatus = false;

        private bool _asyncBeginFocused = false;
        private Control _activeControl = null;
        /// <summary>
        /// 异步操作开始
        /// </summary>
        public virtual void BeginAsync(ref bool doFocus)
        {
            // Reset on each call so the focus flag from an earlier operation does not carry over.
            _asyncBeginFocused = false;
            if (doFocus && this.ActiveControl != null)
            {
                // The active child is remembered and false is reported back through the ref
                // parameter, so focus is restored here in EndAsync.
                _asyncBeginFocused = true;
                _activeControl = this.ActiveControl;
                doFocus = false;
            }
            // Calls must pair one to one. A second BeginAsync before EndAsync saves true, so after
            // Begin, Begin, End the control stays read-only.
            _asyncBeginStatus = ReadOnly;
            this.ReadOnly = true;
        }

        /// <summary>
        /// 异步操作结束
        /// </summary>
        public virtual void EndAsync()
        {
            // Restores ReadOnly through the property, so ReadOnlyChanged fires if the value
            // differs from the forced true.
            this.ReadOnly = _asyncBeginStatus;
            if (_asyncBeginFocused)
            {
                // Focus returns to the child that was active when BeginAsync ran, and the
                // reference is released.
                this.ActiveControl = _activeControl;
                _activeControl = null;
            }
        }

        #endregion

        #region 嵌套类型
        /// <summary>
        /// 查询文本更改事件的数据。
        /// </summary>
        public class TextChangeEventArgs : EventArgs
        {
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="message">更改后的文本。</param>
            public TextChangeEventArgs(string message)
            {
            }
        }

        /// <summary>
        /// 表示处理查询文本更改事件的方法。
        /// </summary>
        /// <param name="sender">事件源。</param>
        /// <param name="e">事件数据。</param>
        public delegate void TextBoxChangedHandle(object sender, TextChangeEventArgs e);
        #endregion
    }
}
