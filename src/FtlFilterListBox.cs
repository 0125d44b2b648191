/*
 * Combines a filter text box and a list box in one bordered user control: typing in the text box
 * narrows the list, arrow keys and the mouse wheel there move the list selection, and Enter,
 * Escape or a click on the list are passed up as dialog keys. Most list properties, methods and
 * events go straight through to the inner list, and its validation state is merged with this
 * control's own error flags. Enter, Leave and mouse hover on any child are routed back through
 * this control's handlers, which set the Entered and MouseOver flags; these, with the error and
 * must-input settings, feed InvalidateBorder, whose cached color WndProc hands to the border
 * painter. Filtering keeps a snapshot of the unfiltered plain items, or sets a row filter on a
 * DataTable source. BeginAsync and EndAsync must be called as a pair to disable the control and
 * later restore its enabled state and focus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 描述dkFilterListBox控件
    /// </summary>
    [DefaultEvent("ItemChecked")]
    [LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "SelectedValue")]
    [DefaultBindingProperty("SelectedValue")]
    [DefaultProperty("Items")]
    [ToolboxBitmap(typeof(ListBox))]
    public class FtlFilterListBox : UserControl, IPopupControl, IDataVerifiable, IMustInput, IDKControl, IAsyncControl
    {
        #region 私有变量
        /// <summary>
        /// 标识元素是否进入
        /// <remarks>__2020/9/8 创建__</remarks>
        /// </summary>
        private bool _entered = false;
        /// <summary>
        /// 标识元素是否有鼠标悬停
        /// <remarks>__2020/9/8 创建__</remarks>
        /// </summary>
        private bool _mouseOver = false;
        /// <summary>
        /// 未过滤的项目文本列表
        /// <remarks>__2020/9/8 创建__</remarks>
        /// </summary>
        private List<object> _noFilterItemList = null;
        #endregion

        #region IDataVerifiable接口私有变量
        /// <summary>
        /// 项目名
        /// <remarks>__2020/8/26 创建__</remarks>
        /// </summary>
        private string _itemName = null;
        /// <summary>
        /// 控件是否必须有值
        /// <remarks>__2020/8/26 创建__</remarks>
        /// </summary>
        private bool _mustInput = false;
        /// <summary>
        /// 控件是否存在验证错误
        /// </summary>
        private bool _hasError = false;
        /// <summary>
        /// 控件是否存在自定义错误
        /// <remarks>__2020/9/14 创建__</remarks>
        /// </summary>
        private bool _hasCustomerError = false;
        /// <summary>
        /// 控件校验错误码
        /// </summary>
        private ControlErrorCode _errorCode = ControlErrorCode.DKC_0000;
        /// <summary>
        /// 控件校验错误信息
        /// </summary>
        private string _errorMessage = null;
        /// <summary>
        /// 自定义错误信息
        /// <remarks>__2020/12/11 创建__</remarks>
        /// </summary>
        private string _customerErrorMessage = null;
        /// <summary>
        /// 边框颜色
        /// </summary>
        private Color? _borderColor = null;
        /// <summary>
        /// 是否显示边框颜色
        /// </summary>
        private bool _showBorderColor = true;
        /// <summary>
        /// 验证输入错误时的提示方式
        /// </summary>
        private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
        /// <summary>
        /// 是否显示必须输入项目提示
        /// </summary>
        private bool _showMustInputAlert = true;
        /// <summary>
        /// 验证不通过时，是否可以失去焦点
        /// </summary>
        private bool _canLostFocusOnError = true;
        #endregion

        #region IAsyncControl接口私有变量
        /// <summary>
        /// 开启异步时的状态
        /// <remarks>__2020/11/13 创建__</remarks>
        /// </summary>
        private bool _asyncBeginStatus = false;
        /// <summary>
        /// 开启异步时，是否有焦点
        /// <remarks>__2020/11/13 创建__</remarks>
        /// </summary>
        private bool _asyncBeginFocused = false;
        /// <summary>
        /// 活动的控件
        /// <remarks>__2020/11/13 创建__</remarks>
        /// </summary>
        private Control _activeControl = null;
        #endregion

        #region 事件
        /// <summary>
        /// 当 HasError 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx"), Description("当 HasError 属性的值更改时发生。")]
        public event EventHandler HasErrorChanged
        {
            // Handlers are kept in the component's shared Events list under the static key
            // EventHasErrorChanged rather than in a delegate field.
            add { this.Events.AddHandler(EventHasErrorChanged, value); }
            remove { this.Events.RemoveHandler(EventHasErrorChanged, value); }
        }
        /// <summary>
        /// Only the object's identity matters: this one static instance is the key used to add,
        /// remove and look up handlers, for every instance of the control.
        /// </summary>
        private static readonly object EventHasErrorChanged = new object();
        #endregion

        #region 构造方法
        /// <summary>
        /// 默认构造方法
        /// </summary>
        public FtlFilterListBox()
        {
            // InitializeComponent builds the layout: pnlFilter is docked to the top, 23 pixels
            // high, with txtFilter filling it and the hidden lblClear docked right; pnlItem fills
            // the rest with lstItem inside. pnlFilter is added to Controls after pnlItem, so
            // docking places it first and pnlItem takes what is left, 86 minus 23 giving the
            // designer's 63. It also wires every child's Enter, Leave, MouseEnter and MouseLeave
            // to the forwarding handlers further down.
            InitializeComponent();

            // Runs after InitializeComponent, so the system Window color replaces the designer's
            // White, and where the colors differ the BackColor override passes it on to the
            // panels, text box and list through OnBackColorChanged.
            this.BackColor = SystemColors.Window;
            // Repeats the designer value; the BorderStyle property below only re-exposes the base
            // value.
            this.BorderStyle = BorderStyle.FixedSingle;

            // Subscribed here in code; turning the wheel over the filter box steps the list
            // selection through txtFilter_MouseWheel.
            this.txtFilter.MouseWheel += txtFilter_MouseWheel;
        }
        #endregion

        #region 实现ListBox属性

        /// <summary>
        /// 获取或设置控件的数据源。
        /// </summary>
        [Category("ListControl"), Description("获取或设置控件的数据源。"), DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint), AttributeProvider(typeof(IListSource))]
        public DataTable DataSource
        {
            // The as-cast yields null for any data source that is not a DataTable, and
            // txtFilter_TextChanged relies on this null to choose between its two filtering paths.
            get { return this.lstItem.DataSource as DataTable; }
            // Any list or list source can be assigned, but only a DataTable is ever returned by
            // the getter.
            set { this.lstItem.DataSource = value; }
        }

        /// <summary>
        /// 获取或设置控件的显示的属性。
        /// </summary>
        [Category("ListControl"), Description("获取或设置控件的显示的属性。"), DefaultValue("")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string DisplayMember
        {
            // Also names the column the DataTable row filter in txtFilter_TextChanged matches
            // against, and the member the list's GetItemText reads when plain items are filtered.
            get { return this.lstItem.DisplayMember; }
            set { this.lstItem.DisplayMember = value; }
        }

        /// <summary>
        /// 当 DataSource 更改时发。
        /// </summary>
        [Category("ListControl"), Description("当 DataSource 更改时发。")]
        public event EventHandler DataSourceChanged
        {
            // Handlers attach to the inner list directly, so they receive lstItem, not this
            // control, as sender; the same holds for every forwarded event below.
            add { this.lstItem.DataSourceChanged += value; }
            remove { this.lstItem.DataSourceChanged -= value; }
        }

        /// <summary>
        /// 当 DisplayMember 属性更改时发生。
        /// </summary>
        [Category("ListControl"), Description("当 DisplayMember 属性更改时发生。")]
        public event EventHandler DisplayMemberChanged
        {
            add { this.lstItem.DisplayMemberChanged += value; }
            remove { this.lstItem.DisplayMemberChanged -= value; }
        }

        /// <summary>
        /// 获取或设置提供自定义格式设置行为的 System.IFormatProvider。
        /// </summary>
        [Category("ListControl"), Description("获取或设置提供自定义格式设置行为的 System.IFormatProvider。"), DefaultValue(null)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public IFormatProvider FormatInfo
        {
            get { return this.lstItem.FormatInfo; }
            set { this.lstItem.FormatInfo = value; }
        }

        /// <summary>
        /// 获取或设置格式说明符字符，指示如何显示值。
        /// </summary>
        [Category("ListControl"), Description("获取或设置格式说明符字符，指示如何显示值。"), DefaultValue("")]
        [MergableProperty(false)]
        [Editor("System.Windows.Forms.Design.FormatStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string FormatString
        {
            get { return this.lstItem.FormatString; }
            set { this.lstItem.FormatString = value; }
        }

        /// <summary>
        /// 当 FormatInfo 属性的值更改时发生。
        /// </summary>
        [Category("ListControl"), Description("当 FormatInfo 属性的值更改时发生。")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public event EventHandler FormatInfoChanged
        {
            add { this.lstItem.FormatInfoChanged += value; }
            remove { this.lstItem.FormatInfoChanged -= value; }
        }

        /// <summary>
        /// 当 FormatString 属性的值更改时发生。
        /// </summary>
        [Category("ListControl"), Description("当 FormatString 属性的值更改时发生。")]
        public event EventHandler FormatStringChanged
        {
            add { this.lstItem.FormatStringChanged += value; }
            remove { this.lstItem.FormatStringChanged -= value; }
        }

        /// <summary>
        /// 在该控件绑定到数据值时发生。
        /// </summary>
        [Category("ListControl"), Description("在该控件绑定到数据值时发生。")]
        public event ListControlConvertEventHandler Format
        {
            add { this.lstItem.Format += value; }
            remove { this.lstItem.Format -= value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否将格式设置应用于控件的 DisplayMember 属性。
        /// </summary>
        [Category("ListControl"), Description("获取或设置一个值，该值指示是否将格式设置应用于控件的 DisplayMember 属性。"), DefaultValue(false)]
        public bool FormattingEnabled
        {
            get { return this.lstItem.FormattingEnabled; }
            set { this.lstItem.FormattingEnabled = value; }
        }

        /// <summary>
        /// 当 FormattingEnabled 属性的值更改时发生。
        /// </summary>
        [Category("ListControl"), Description("当 FormattingEnabled 属性的值更改时发生。")]
        public event EventHandler FormattingEnabledChanged
        {
            add { this.lstItem.FormattingEnabledChanged += value; }
            remove { this.lstItem.FormattingEnabledChanged -= value; }
        }

        /// <summary>
        /// 返回一个 System.String，它表示指定项的成员属性的值。
        /// </summary>
        /// <param name="item">要返回的其属性的指定项</param>
        /// <returns></returns>
        public string GetItemText(object item)
        {
            // Goes through the list's DisplayMember and formatting settings; txtFilter_TextChanged
            // calls the list's own GetItemText the same way to match plain items.
            return this.lstItem.GetItemText(item);
        }

        /// <summary>
        /// 获取或设置由 DisplayMember 属性指定的成员属性的值。
        /// </summary>
        [Category("ListControl"), Description("获取或设置由 DisplayMember 属性指定的成员属性的值。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        public object SelectedValue
        {
            // Resolved by the inner list through ValueMember; the class's LookupBindingProperties
            // and DefaultBindingProperty attributes point data binding at this property.
            get { return this.lstItem.SelectedValue; }
            set { this.lstItem.SelectedValue = value; }
        }

        /// <summary>
        /// 当 SelectedValue 属性更改时发生。
        /// </summary>
        [Category("ListControl"), Description("当 SelectedValue 属性更改时发生。")]
        public event EventHandler SelectedValueChanged
        {
            add { this.lstItem.SelectedValueChanged += value; }
            remove { this.lstItem.SelectedValueChanged -= value; }
        }

        /// <summary>
        /// 获取或设置一个属性，该属性将用作控件中的项的实际值。
        /// </summary>
        [Category("ListControl"), Description("获取或设置一个属性，该属性将用作控件中的项的实际值。"), DefaultValue("")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueMember
        {
            get { return this.lstItem.ValueMember; }
            set { this.lstItem.ValueMember = value; }
        }

        /// <summary>
        /// 当 ValueMember 属性更改时发生。
        /// </summary>
        [Category("ListControl"), Description("当 ValueMember 属性更改时发生。")]
        public event EventHandler ValueMemberChanged
        {
            add { this.lstItem.ValueMemberChanged += value; }
            remove { this.lstItem.ValueMemberChanged -= value; }
        }

        /// <summary>
        /// 获取或设置多列显示中列的宽度。
        /// </summary>
        [Category("ListBox"), Description("获取或设置多列显示中列的宽度。"), DefaultValue(0), Localizable(true)]
        public int ColumnWidth
        {
            get { return this.lstItem.ColumnWidth; }
            set { this.lstItem.ColumnWidth = value; }
        }

        /// <summary>
        /// 获取控件中的项之间的制表符的宽度。
        /// </summary>
        [Category("ListBox"), Description("获取控件中的项之间的制表符的宽度。")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ListBox.IntegerCollection CustomTabOffsets
        {
            // Returns the inner list's own collection, so edits to it change the list directly.
            get { return this.lstItem.CustomTabOffsets; }
        }

        /// <summary>
        /// 获取或设置控件的水平滚动条可滚动的宽度。
        /// </summary>
        [Category("ListBox"), Description("获取或设置控件的水平滚动条可滚动的宽度。"), DefaultValue(0), Localizable(true)]
        public int HorizontalExtent
        {
            get { return this.lstItem.HorizontalExtent; }
            set { this.lstItem.HorizontalExtent = value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否在控件中显示水平滚动条。
        /// </summary>
        [Category("ListBox"), Description("获取或设置一个值，该值指示是否在控件中显示水平滚动条。"), DefaultValue(false), Localizable(true)]
        public bool HorizontalScrollbar
        {
            get { return this.lstItem.HorizontalScrollbar; }
            set { this.lstItem.HorizontalScrollbar = value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示控件是否应调整大小以避免只显示项的局部。
        /// </summary>
        [Category("ListBox"), Description("获取或设置一个值，该值指示控件是否应调整大小以避免只显示项的局部。"), DefaultValue(true), Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool IntegralHeight
        {
            get { return this.lstItem.IntegralHeight; }
            set { this.lstItem.IntegralHeight = value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示控件是否支持多列。
        /// </summary>
        [Category("ListBox"), Description("获取或设置一个值，该值指示控件是否支持多列。"), DefaultValue(false)]
        public bool MultiColumn
        {
            get { return this.lstItem.MultiColumn; }
            set { this.lstItem.MultiColumn = value; }
        }

        /// <summary>
        /// 获取控件中所有项的组合高度。
        /// </summary>
        [Category("ListBox"), Description("获取控件中所有项的组合高度。")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int PreferredHeight
        {
            get { return this.lstItem.PreferredHeight; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否任何时候都显示垂直滚动条。
        /// </summary>
        [Category("ListBox"), Description("获取或设置一个值，该值指示是否任何时候都显示垂直滚动条。"), DefaultValue(false), Localizable(true)]
        public bool ScrollAlwaysVisible
        {
            get { return this.lstItem.ScrollAlwaysVisible; }
            set { this.lstItem.ScrollAlwaysVisible = value; }
        }

        /// <summary>
        /// 获取或设置控件中当前选定项的从零开始的索引。
        /// </summary>
        [Category("ListBox"), Description("获取或设置控件中当前选定项的从零开始的索引。")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public virtual int SelectedIndex
        {
            // Indexes the items currently shown, so an active filter can shift an item's index:
            // with Apple, Grape and Plum unfiltered, Grape is at 1, and it stays at 1 under filter
            // 'p' while Plum drops out.
            get { return this.lstItem.SelectedIndex; }
            set { this.lstItem.SelectedIndex = value; }
        }

        /// <summary>
        /// 获取一个集合，该集合包含控件中所有当前选定项的从零开始的索引。
        /// </summary>
        [Category("ListBox"), Description("获取一个集合，该集合包含控件中所有当前选定项的从零开始的索引。")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListBox.SelectedIndexCollection SelectedIndices
        {
            get { return this.lstItem.SelectedIndices; }
        }

        /// <summary>
        /// 获取或设置控件中的当前选定项。
        /// </summary>
        [Category("ListBox"), Description("获取或设置控件中的当前选定项。")]
        [Bindable(true)]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get { return this.lstItem.SelectedItem; }
            set { this.lstItem.SelectedItem = value; }
        }

        /// <summary>
        /// 获取包含控件中当前选定项的集合。
        /// </summary>
        [Category("ListBox"), Description("获取包含控件中当前选定项的集合。")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ListBox.SelectedObjectCollection SelectedItems
        {
            get { return this.lstItem.SelectedItems; }
        }

        /// <summary>
        /// 获取或设置在控件中选择项所用的方法。
        /// </summary>
        [Category("ListBox"), Description("获取或设置在控件中选择项所用的方法。"), DefaultValue(typeof(SelectionMode), "One")]
        public virtual SelectionMode SelectionMode
        {
            get { return this.lstItem.SelectionMode; }
            set { this.lstItem.SelectionMode = value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示控件中的项是否按字母顺序排序。
        /// </summary>
        [Category("ListBox"), Description("获取或设置一个值，该值指示控件中的项是否按字母顺序排序。"), DefaultValue(false)]
        public bool Sorted
        {
            get { return this.lstItem.Sorted; }
            set { this.lstItem.Sorted = value; }
        }

        /// <summary>
        /// 获取或搜索控件中当前选定项的文本。
        /// </summary>
        [Category("ListBox"), Description("获取或搜索控件中当前选定项的文本。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual string ItemText
        {
            // Reads and writes the inner list's Text, not this control's own Text.
            get { return this.lstItem.Text; }
            set { this.lstItem.Text = value; }
        }

        /// <summary>
        /// 当 Text 属性更改时发生。
        /// </summary>
        [Category("ListBox"), Description("当 Text 属性更改时发生。")]
        [EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
        public event EventHandler ItemTextChanged
        {
            add { this.lstItem.TextChanged += value; }
            remove { this.lstItem.TextChanged -= value; }
        }

        /// <summary>
        /// 获取或设置控件中第一个可见项的索引。
        /// </summary>
        [Category("ListBox"), Description("获取或设置控件中第一个可见项的索引。")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TopIndex
        {
            get { return this.lstItem.TopIndex; }
            set { this.lstItem.TopIndex = value; }
        }

        /// <summary>
        /// 获取或设置一个值，它指示控件在通过使用 CustomTabOffsets 整数数组绘制字符串时是否识别并展开制表符。
        /// </summary>
        [Category("ListBox"), Description("获取或设置一个值，它指示控件在通过使用 CustomTabOffsets 整数数组绘制字符串时是否识别并展开制表符。"), DefaultValue(false)]
        [Browsable(false)]
        public bool UseCustomTabOffsets
        {
            get { return this.lstItem.UseCustomTabOffsets; }
            set { this.lstItem.UseCustomTabOffsets = value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示控件在绘制其字符串时是否可识别和展开制表符。
        /// </summary>
        [Category("ListBox"), Description("获取或设置一个值，该值指示控件在绘制其字符串时是否可识别和展开制表符。"), DefaultValue(true)]
        public bool UseTabStops
        {
            get { return this.lstItem.UseTabStops; }
            set { this.lstItem.UseTabStops = value; }
        }

        /// <summary>
        /// 获取或设置控件的内边距。
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Padding
        {
            // Re-declared only to hide it from the designer and editors; values still go to the
            // base control.
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        /// <summary>
        /// 获取或设置控件的绘图模式。
        /// </summary>
        [Category("ListBox"), Description("获取或设置控件的绘图模式。")]
        [RefreshProperties(RefreshProperties.Repaint), DefaultValue(typeof(DrawMode), "Normal")]
        public virtual DrawMode DrawMode
        {
            get { return this.lstItem.DrawMode; }
            set { this.lstItem.DrawMode = value; }
        }

        /// <summary>
        /// 获取或设置控件中项的高度。
        /// </summary>
        [Category("ListBox"), Description("获取或设置控件中项的高度。")]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(12)]
        public virtual int ItemHeight
        {
            get { return this.lstItem.ItemHeight; }
            set { this.lstItem.ItemHeight = value; }
        }

        /// <summary>
        /// 获取控件的项。
        /// </summary>
        [Category("ListBox"), Description("获取控件的项。")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        [MergableProperty(false)]
        public ListBox.ObjectCollection Items
        {
            // Returns the live collection: while a filter is active on plain items it holds only
            // the matches, and the full set sits in _noFilterItemList until the filter text is
            // emptied.
            get { return this.lstItem.Items; }
        }

        /// <summary>
        /// 在单击 Item 控件时发生。
        /// </summary>
        [Category("ListBox"), Description("在单击 Item 控件时发生。")]
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler ItemClick
        {
            // Clicks also reach lstItem_Click, which this control wires itself to send Return as a
            // dialog key.
            add { this.lstItem.Click += value; }
            remove { this.lstItem.Click -= value; }
        }

        /// <summary>
        /// 在所有者绘制的 Item 在视觉外观更改时发生。
        /// </summary>
        [Category("ListBox"), Description("在所有者绘制的 Item 在视觉外观更改时发生。")]
        public event DrawItemEventHandler DrawItem
        {
            add { this.lstItem.DrawItem += value; }
            remove { this.lstItem.DrawItem -= value; }
        }

        /// <summary>
        /// 当用户使用鼠标指针单击 Item 控件时发生。
        /// </summary>
        [Category("ListBox"), Description("当用户使用鼠标指针单击 Item 控件时发生。")]
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public event MouseEventHandler ItemMouseClick
        {
            add { this.lstItem.MouseClick += value; }
            remove { this.lstItem.MouseClick -= value; }
        }

        /// <summary>
        /// 在 SelectedIndex 属性或 SelectedIndices集合更改后发生。
        /// </summary>
        [Category("ListBox"), Description("在 SelectedIndex 属性或 SelectedIndices集合更改后发生。")]
        public event EventHandler SelectedIndexChanged
        {
            add { this.lstItem.SelectedIndexChanged += value; }
            remove { this.lstItem.SelectedIndexChanged -= value; }
        }

        /// <summary>
        /// 创建所有者描述的控件和确定列表项的大小时发生。
        /// </summary>
        [Category("CustomerEx"), Description("创建所有者描述的控件和确定列表项的大小时发生。")]
        public event MeasureItemEventHandler MeasureItem
        {
            add { this.lstItem.MeasureItem += value; }
            remove { this.lstItem.MeasureItem -= value; }
        }

        /// <summary>
        /// 当 Padding 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx"), Description("当 Padding 属性的值更改时发生。")]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public event EventHandler ItemPaddingChanged
        {
            add { this.lstItem.PaddingChanged += value; }
            remove { this.lstItem.PaddingChanged -= value; }
        }

        /// <summary>
        /// 在绘制 Item 控件时发生。
        /// </summary>
        [Category("CustomerEx"), Description("在绘制 Item 控件时发生。")]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public event PaintEventHandler ItemPaint
        {
            add { this.lstItem.Paint += value; }
            remove { this.lstItem.Paint -= value; }
        }

        /// <summary>
        /// 开始更新列表控件
        /// </summary>
        public void BeginUpdate()
        {
            // Pair every call with EndUpdate; between the two the inner list does not redraw.
            this.lstItem.BeginUpdate();
        }

        /// <summary>
        /// 取消选择列表内的项
        /// </summary>
        public void ClearSelected()
        {
            this.lstItem.ClearSelected();
        }

        /// <summary>
        /// 返回控件中的项的索引
        /// </summary>
        /// <param name="s">检索的对象</param>
        /// <returns></returns>
        public int FindString(string s)
        {
            // Searches only the items now in the list, so items hidden by an active filter are not
            // found.
            return this.lstItem.FindString(s);
        }

        /// <summary>
        /// 返回指定开始索引后，控件中的项的索引
        /// </summary>
        /// <param name="s">检索的对象</param>
        /// <param name="startIndex">开始检索的索引</param>
        /// <returns></returns>
        public int FindString(string s, int startIndex)
        {
            return this.lstItem.FindString(s, startIndex);
        }

        /// <summary>
        /// 返回控件中能够精确匹配指定字符串的项的索引。
        /// </summary>
        /// <param name="s">检索的对象。</param>
        /// <returns></returns>
        public int FindStringExact(string s)
        {
            return this.lstItem.FindStringExact(s);
        }

        /// <summary>
        /// 返回指定开始位置之后控件中能够精确匹配指定字符串的项的索引。
        /// </summary>
        /// <param name="s">检索的对象。</param>
        /// <param name="startIndex">开始检索的索引</param>
        /// <returns></returns>
        public int FindStringExact(string s, int startIndex)
        {
            return this.lstItem.FindStringExact(s, startIndex);
        }

        /// <summary>
        /// 返回控件中指定项的高度。
        /// </summary>
        /// <param name="index">查询高度项的从零开始的索引</param>
        /// <returns></returns>
        public int GetItemHeight(int index)
        {
            return this.lstItem.GetItemHeight(index);
        }

        /// <summary>
        /// 返回控件中指定项的边框。
        /// </summary>
        /// <param name="index">查询边框的项的从零开始的索引</param>
        /// <returns></returns>
        public Rectangle GetItemRectangle(int index)
        {
            return this.lstItem.GetItemRectangle(index);
        }

        /// <summary>
        /// 指示是否选择了指定项。
        /// </summary>
        /// <param name="index">评估的项的从零开始的索引</param>
        /// <returns></returns>
        public bool GetSelected(int index)
        {
            return this.lstItem.GetSelected(index);
        }

        /// <summary>
        /// 返回控件中位于点的项的索引。
        /// </summary>
        /// <param name="p">要在其中搜索的点，以控件的边框为基础。</param>
        /// <returns></returns>
        public int IndexFromPoint(Point p)
        {
            return this.lstItem.IndexFromPoint(p);
        }

        /// <summary>
        /// 返回控件中位于点的位置的项的索引。
        /// </summary>
        /// <param name="x">要在其中搜索的点，以控件的边框为基础。</param>
        /// <param name="y">要在其中搜索的点，以控件的边框为基础。</param>
        /// <returns></returns>
        public int IndexFromPoint(int x, int y)
        {
            return this.lstItem.IndexFromPoint(x, y);
        }

        /// <summary>
        /// 强制控件使其工作区无效并立即重绘自己和任何子控件。
        /// </summary>
        public virtual void ItemRefresh()
        {
            this.lstItem.Refresh();
        }

        /// <summary>
        /// 将控件的 BackColor 属性重置为其默认值。
        /// </summary>
        public virtual void ItemResetBackColor()
        {
            this.lstItem.ResetBackColor();
        }

        /// <summary>
        /// 将控件的 ForeColor 属性重置为其默认值。
        /// </summary>
        public virtual void ItemResetForeColor()
        {
            this.lstItem.ResetForeColor();
        }

        /// <summary>
        /// 选择或取消选择控件中的指定项。
        /// </summary>
        /// <param name="index">要选择或取消选择的项的从零开始的索引。</param>
        /// <param name="value">指定是选择还是取消选择项。 如果为 true，则已选择指定的项。 否则为 false。</param>
        public void SetSelected(int index, bool value)
        {
            this.lstItem.SetSelected(index, value);
        }

        /// <summary>
        /// 返回一个表示 dkListBox 控件的字符串。
        /// </summary>
        /// <returns></returns>
        public new string ToString()
        {
            // Declared with new, so it applies only when called through a FtlFilterListBox
            // reference; through a Control or object reference the base ToString runs instead.
            return this.lstItem.ToString();
        }

        /// <summary>
        /// 结束更新列表控件
        /// </summary>
        public void EndUpdate()
        {
            this.lstItem.EndUpdate();
        }

        #endregion

        #region 实现TextBox

        /// <summary>
        /// 获取或设置列表的过滤文本。
        /// <remarks>__2020/9/8 创建__</remarks>
        /// </summary>
        [Category("CustomerEx"), Description("获取或设置列表的过滤文本。")]
        [DefaultValue("")]
        public string FilterText
        {
            // Setting this raises txtFilter's TextChanged, which refilters the list just as typing
            // would.
            get { return this.txtFilter.Text; }
            set { this.txtFilter.Text = value; }
        }

        /// <summary>
        /// 获取或设置控件的背景色
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        public override Color BackColor
        {
            get
            {
                Color c = base.BackColor;
                // An empty color is never reported; the system Window color stands in for it.
                if (c.IsEmpty)
                {
                    return SystemColors.Window;
                }
                return c;
            }
            set
            {
                // Assigning Color.Empty stores the Window color instead, so the children never
                // receive an empty color through OnBackColorChanged.
                if (value.IsEmpty)
                {
                    base.BackColor = SystemColors.Window;
                }
                else
                {
                    base.BackColor = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置控件应用于该控件的一种边框样式。
        /// </summary>
        [DefaultValue(typeof(BorderStyle), "FixedSingle")]
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new BorderStyle BorderStyle
        {
            // Re-declared to carry a FixedSingle default and stay visible in the designer; reads
            // and writes go to the base property.
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        /// <summary>
        /// 获取是否进入元素
        /// </summary>
        [DefaultValue(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool Entered
        {
            get { return _entered; }
            protected set
            {
                // Only a real change reaches InvalidateBorder; the flag is set true in OnEnter and
                // cleared only in OnValidated, never in OnLeave.
                if (_entered != value)
                {
                    _entered = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取是否鼠标悬停在元素上面
        /// </summary>
        [DefaultValue(false), Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool MouseOver
        {
            get { return _mouseOver; }
            protected set
            {
                // Set by OnMouseEnter and OnMouseLeave, which the children also reach through
                // their forwarding handlers, so a move from one child to another passes through
                // false and back to true.
                if (_mouseOver != value)
                {
                    _mouseOver = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否向数据源中插入null选项（数据源为DataTable）。
        /// <remarks>__2020/12/15 创建__</remarks>
        /// </summary>
        [Category("CustomerEx"), Description("获取或设置一个值，该值指示是否向数据源中插入null选项（数据源为DataTable）。")]
        [DefaultValue(false)]
        public virtual bool AutoNullData
        {
            get { return lstItem.AutoNullData; }
            set { lstItem.AutoNullData = value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否允许SelectIndex=-1（MustInput=false，AutoNullData=false时起作用）。
        /// <remarks>__2020/12/15 创建__</remarks>
        /// </summary>
        [Category("CustomerEx"), Description("获取或设置一个值，该值指示是否允许SelectIndex=-1（MustInput=false，AutoNullData=false时起作用）。")]
        [DefaultValue(true)]
        public virtual bool CanClearSelect
        {
            // Also passed to SelectPrevItem and SelectNextItem whenever the arrow keys or the
            // wheel step the selection from the filter box.
            get { return lstItem.CanClearSelect; }
            set { lstItem.CanClearSelect = value; }
        }

        /// <summary>
        /// 过滤的文本框
        /// <remarks>__2020/12/4 创建__</remarks>
        /// </summary>
        internal TxtTextBox FilterTextBox
        {
            // Lets other classes in the same assembly reach the filter text box directly.
            get { return this.txtFilter; }
        }

        /// <summary>
        /// 获取或设置限制输入的字符。
        /// </summary>
        [Category("TextBox"), Description("获取或设置限制输入的字符。"), DefaultValue(null)]
        public virtual string RejectedChars
        {
            // Forwarded to txtFilter, so it applies to the filter input, not to the list items.
            get { return this.txtFilter.RejectedChars; }
            set { this.txtFilter.RejectedChars = value; }
        }

        /// <summary>
        /// 获取或设置输入内容应该符合的正则表达式。
        /// </summary>
        [Category("TextBox"), Description("获取或设置输入内容应该符合的正则表达式。"), DefaultValue(null)]
        public virtual string RegularExpression
        {
            // Like RejectedChars, this belongs to the filter text box.
            get { return this.txtFilter.RegularExpression; }
            set { this.txtFilter.RegularExpression = value; }
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.HasError 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected virtual void OnHasErrorChanged(EventArgs e)
        {
            // The lookup yields null when no handler is attached, hence the check before invoking.
            EventHandler eventHandler = (EventHandler)this.Events[FtlFilterListBox.EventHasErrorChanged];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// 引发 System.Windows.Forms.UserControl.FontChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnFontChanged(EventArgs e)
        {
            // The base call runs first so Font already holds the new value, which is then copied
            // explicitly to the text box and the list.
            base.OnFontChanged(e);
            txtFilter.Font = this.Font;
            lstItem.Font = this.Font;
        }

        /// <summary>
        /// 引发 BackColorChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Copied to both panels as well as both inner controls, so the one-pixel padding
            // around the text box and list shows the same color.
            this.pnlFilter.BackColor = this.BackColor;
            this.pnlItem.BackColor = this.BackColor;
            this.txtFilter.BackColor = this.BackColor;
            this.lstItem.BackColor = this.BackColor;
        }

        /// <summary>
        /// 引发 ForeColorChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            // Same pattern as OnBackColorChanged: after the base handler raises the event, the
            // value is copied to all four child controls.
            this.pnlFilter.ForeColor = this.ForeColor;
            this.pnlItem.ForeColor = this.ForeColor;
            this.txtFilter.ForeColor = this.ForeColor;
            this.lstItem.ForeColor = this.ForeColor;
        }

        /// <summary>
        /// 引发 ImeModeChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected override void OnImeModeChanged(EventArgs e)
        {
            base.OnImeModeChanged(e);
            this.pnlFilter.ImeMode = this.ImeMode;
            this.pnlItem.ImeMode = this.ImeMode;
            this.txtFilter.ImeMode = this.ImeMode;
            this.lstItem.ImeMode = this.ImeMode;
        }

        /// <summary>
        /// 引发 RightToLeftChanged 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 EventArgs。</param>
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            // Copied to the children the same way as the colors and IME mode above.
            this.pnlFilter.RightToLeft = this.RightToLeft;
            this.pnlItem.RightToLeft = this.RightToLeft;
            this.txtFilter.RightToLeft = this.RightToLeft;
            this.lstItem.RightToLeft = this.RightToLeft;
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.Enter 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnEnter(EventArgs e)
        {
            // Set before the base call, so Enter handlers already see Entered true. Children also
            // reach this through lstItem_Enter, so it can run several times while focus moves
            // inside; the Entered setter ignores the repeated value.
            this.Entered = true;
            base.OnEnter(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.GotFocus 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.LostFocus 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.Leave 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.Validating 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.ComponentModel.CancelEventArgs。</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            // The base call comes first, so the host's Validating handlers run before this check;
            // Cancel is only ever set here, never cleared, so a handler's own cancel stands. With
            // HasError true and CanLostFocusOnError false, focus cannot leave the control.
            base.OnValidating(e);
            if (this.HasError && !this._canLostFocusOnError)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        ///  引发 System.Windows.Forms.Control.Validated 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnValidated(EventArgs e)
        {
            // Entered is cleared here rather than in OnLeave, so the border keeps its entered look
            // until validation passes; when OnValidating cancels, Validated does not follow and
            // Entered stays true.
            this.Entered = false;
            base.OnValidated(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.MouseEnter 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Set before the base call so MouseEnter handlers see the updated flag.
            this.MouseOver = true;
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.MouseLeave 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Here the base call runs first and the flag is cleared after it.
            base.OnMouseLeave(e);
            this.MouseOver = false;
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.MouseMove 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.Windows.Forms.MouseEventArgs。</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.MouseDown 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.Windows.Forms.MouseEventArgs。</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.MouseUp 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.Windows.Forms.MouseEventArgs。</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 控件window的回调方法；处理控件的自定义消息。
        /// </summary>
        /// <param name="m">Windows 消息。</param>
        protected override void WndProc(ref Message m)
        {
            // The base procedure paints first; only then, for the three messages below, is the
            // border drawn, so it comes after the default painting.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case Win32WndMessage.WM_PAINT:
                case Win32WndMessage.WM_NCPAINT:
                case Win32WndMessage.WM_CTLCOLOREDIT:
                    // Uses _borderColor as last computed by InvalidateBorder; nothing here
                    // recomputes it, and the outer Width and Height are passed as the area.
                    BorderColorPaint.WmBorderPaint(this._borderColor, this.Width, this.Height, ref m);
                    break;
            }
        }
        private void lstItem_Enter(object sender, System.EventArgs e)
        {
            // Every child's Enter is routed here, so focus moving into the text box, the list, the
            // clear label or either panel marks the whole control as entered.
            this.OnEnter(e);
        }

        private void lstItem_Leave(object sender, System.EventArgs e)
        {
            // A child's Leave reaches OnLeave, which does nothing beyond the base; Entered is not
            // cleared here.
            this.OnLeave(e);
        }

        private void lstItem_MouseEnter(object sender, System.EventArgs e)
        {
            // Without this forwarding the user control would see the mouse leave as soon as the
            // pointer moved onto a child; with it, MouseOver stays true anywhere over the
            // children.
            this.OnMouseEnter(e);
        }

        private void lstItem_MouseLeave(object sender, System.EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void lstItem_HasErrorChanged(object sender, EventArgs e)
        {
            // The inner list's error change is raised as this control's HasErrorChanged, since
            // HasError includes lstItem.HasError, and the border is recomputed for the new state.
            this.OnHasErrorChanged(e);
            this.InvalidateBorder();
        }

        /// <summary>
        /// 过滤文本框文本变更时的处理方法
        /// <remarks>__2020/9/8 创建__</remarks>
        /// </summary>
        /// <param name="sender">发生事件的对象</param>
        /// <param name="e">媒体信息</param>
        private void txtFilter_TextChanged(object sender, System.EventArgs e)
        {
            // Read before filtering, because clearing and refilling Items or changing the row
            // filter can drop the selection.
            string filterText = this.txtFilter.Text;
            object selectedItem = this.lstItem.SelectedItem;
            // Any non-empty text means a filter is active; the clear label is shown only then.
            bool lblClearVisible = !string.IsNullOrEmpty(filterText);
            lblClear.Visible = lblClearVisible;
            // Without a DataTable source the Items collection itself is filtered; with one, only
            // the table's default view is filtered.
            if (this.DataSource == null)
            {
                // 集合数据
                if (lblClearVisible)
                {
                    // The snapshot is taken only on the first non-empty text after an unfiltered
                    // state, so later keystrokes filter from the full original set rather than
                    // from the already narrowed list: typing 'a' and then 'ap' matches 'ap'
                    // against every original item.
                    if (this._noFilterItemList == null)
                    {
                        this._noFilterItemList = new List<object>();

                        foreach (object item in this.lstItem.Items)
                        {
                            _noFilterItemList.Add(item);
                        }
                    }

                    this.lstItem.Items.Clear();

                    foreach (object item in this._noFilterItemList)
                    {
                        // Matching uses the display text and string.Contains, which is ordinal and
                        // case-sensitive: with Apple, Grape and Plum, filter 'p' keeps Apple and
                        // Grape and drops Plum, whose only p is a capital.
                        string itemText = this.lstItem.GetItemText(item);
                        if (itemText.Contains(filterText))
                        {
                            // Matches are added in snapshot order, so the original order is kept.
                            this.lstItem.Items.Add(item);
                        }
                    }
                }
                else if (this._noFilterItemList != null)
                {
                    // Empty text with a snapshot present puts back every original item in order
                    // and then drops the snapshot, so the next filter takes a fresh one from
                    // whatever the list holds then.
                    this.lstItem.Items.Clear();

                    foreach (object item in this._noFilterItemList)
                    {
                        this.lstItem.Items.Add(item);
                    }
                    this._noFilterItemList.Clear();
                    this._noFilterItemList = null;
                }
            }
            else
            {
                // 表数据

                DataTable dt = this.DataSource;
                if (dt == null) { return; }

                if (lblClearVisible)
                {
                    // The row filter is a DataView LIKE expression of the form DisplayMember Like
                    // '%text%', a contains match on the display column; the text goes through
                    // DBUtility.GetMSSqlSafeLike before it is placed between the wildcards.
                    // Matching here follows the table's CaseSensitive setting, not
                    // string.Contains.
                    dt.DefaultView.RowFilter = string.Format("{0} Like '%{1}%'", this.DisplayMember,
                        Brisalin.Utilities.DBUtility.GetMSSqlSafeLike(filterText));
                }
                else
                {
                    // Null removes the row filter and shows all rows again; no snapshot is needed
                    // on this path because the table's rows are never removed.
                    dt.DefaultView.RowFilter = null;
                }
            }

            if (selectedItem != null)
            {
                // Reselects the item held before filtering.
                this.lstItem.SelectedItem = selectedItem;
            }
            else if (!this._mustInput)
            {
                // With no earlier selection and input optional, the list is left with nothing
                // selected.
                this.lstItem.SelectedIndex = -1;
            }

            // When input is required and nothing ended up selected, the first remaining item is
            // chosen; with no items left the selection stays empty. For example, with Plum
            // selected and filter 'p', if reselecting Plum leaves nothing selected, Apple becomes
            // selected.
            if (this._mustInput && this.lstItem.SelectedItem == null && this.lstItem.Items.Count > 0)
            {
                this.lstItem.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 文本狂按键时的处理方法
        /// <remarks>__2020/9/8 创建__</remarks>
        /// </summary>
        /// <param name="sender">发生事件的对象</param>
        /// <param name="e">媒体信息</param>
        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // These keys arrive while the user types in the filter box, so the list can be driven
            // without moving focus to it.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Handled keeps the text box from processing the arrow itself, so only the
                    // list selection moves; CanClearSelect is passed on to the list's stepping
                    // methods.
                    lstItem.SelectPrevItem(this.CanClearSelect);
                    e.Handled = true;
                    break;
                case Keys.Down:
                    lstItem.SelectNextItem(this.CanClearSelect);
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    // Enter is handed to ProcessDialogKey as Return, which passes it up the parent
                    // chain, where a form can treat it as its accept key; Handled is not set.
                    this.ProcessDialogKey(Keys.Return);
                    break;
                case Keys.Escape:
                    // ClearValue runs before Escape is passed on, so the filter text and the list
                    // value are both cleared before any parent reacts to Escape.
                    this.ClearValue();
                    this.ProcessDialogKey(Keys.Escape);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 列表控件按键时的处理方法
        /// <remarks>__2020/9/25 创建__</remarks>
        /// </summary>
        /// <param name="sender">发生事件的对象</param>
        /// <param name="e">媒体信息</param>
        private void lstItem_KeyDown(object sender, KeyEventArgs e)
        {
            // The list gets the same Enter and Escape handling as the filter box; arrow keys are
            // left to the list's own navigation.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.ProcessDialogKey(Keys.Return);
                    break;
                case Keys.Escape:
                    this.ClearValue();
                    this.ProcessDialogKey(Keys.Escape);
                    break;
                default:
                    break;
            }
        }

        private void lstItem_DoubleClick(object sender, EventArgs e)
        {

        }

        private void lstItem_Click(object sender, EventArgs e)
        {
            // A click on the list is reported upward as Return, the same as pressing Enter, so a
            // mouse pick confirms the selection the way the keyboard does.
            this.ProcessDialogKey(Keys.Return);
        }

        /// <summary>
        /// 文本框鼠标滚动处理
        /// <remarks>__2020/12/15 创建__</remarks>
        /// </summary>
        /// <param name="sender">发生事件的对象</param>
        /// <param name="e">媒体信息</param>
        private void txtFilter_MouseWheel(object sender, MouseEventArgs e)
        {
            // A positive Delta, the wheel turned away from the user, steps to the previous item;
            // zero or negative steps to the next. Each event moves one step whatever the size of
            // Delta.
            if (e.Delta > 0)
            {
                lstItem.SelectPrevItem(this.CanClearSelect);
            }
            else
            {
                lstItem.SelectNextItem(this.CanClearSelect);
            }
        }

        /// <summary>
        /// 清除按钮项点击
        /// <remarks>__2020/12/16 创建__</remarks>
        /// </summary>
        /// <param name="sender">发生事件的对象</param>
        /// <param name="e">媒体信息</param>
        private void lblClear_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which restores the unfiltered list and hides
            // this label again.
            txtFilter.Clear();
        }
        #endregion

        #region IPopupControl

        /// <summary>
        /// 获取值
        /// <remarks>__2020/9/7 创建__</remarks>
        /// </summary>
        /// <param name="item">项</param>
        /// <returns></returns>
        public virtual object GetItemValue(object item)
        {
            // Defers to the inner list, which resolves the value through its ValueMember.
            return lstItem.GetItemValue(item);
        }

        /// <summary>
        /// 设置焦点后执行
        /// <remarks>__2020/9/7 创建__</remarks>
        /// </summary>
        public void FocusOnShown()
        {
            // Focus goes to the filter box, not the list, so typing right after the control is
            // shown starts filtering at once.
            this.txtFilter.Focus();
        }

        #endregion

        #region IDataVerifiable接口实现

        /// <summary>
        /// 更新边框颜色
        /// <remarks>__2020/9/8 创建__</remarks>
        /// </summary>
        private void InvalidateBorder()
        {
            // The color is worked out from this control together with the Entered and MouseOver
            // flags and cached in _borderColor for WndProc.
            Color? borderColor = BorderColorPaint.GetBorderColor(this, this._entered, this._mouseOver);
            // Nothing is repainted unless the color changes, so the state setters, error changes
            // and validation can all call this freely.
            if (borderColor != this._borderColor)
            {
                this._borderColor = borderColor;
                // Without a parent only this control is invalidated; with one, the parent's area
                // at this control's Bounds is invalidated with children included, so the control
                // and everything in it repaint.
                if (this.Parent == null)
                {
                    this.Invalidate();
                }
                else
                {
                    this.Parent.Invalidate(this.Bounds, true);
                }
            }
        }

        /// <summary>
        /// 获取或设置控件是否显示边框颜色。
        /// </summary>
        [DefaultValue(true)]
        [Category("IDataVerifiable"), Description("获取或设置控件是否显示边框颜色。")]
        public bool ShowBorderColor
        {
            get { return this._showBorderColor; }
            set
            {
                // Only a change recomputes the border; the flag is not passed on, and the designer
                // turns the inner list's own ShowBorderColor off.
                if (this._showBorderColor != value)
                {
                    this._showBorderColor = value;

                    this.InvalidateBorder();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件的项目名。
        /// </summary>
        [Category("IDataVerifiable"), Description("获取或设置控件的项目名。")]
        [DefaultValue(null)]
        public string CDItemName
        {
            get { return this._itemName; }
            set
            {
                // Kept here and passed to the inner list, whose validation produces the messages
                // ErrorMessage reports when no custom error is set.
                this._itemName = value;
                this.lstItem.CDItemName = value;
            }
        }
        /// <summary>
        /// 获取或设置控件是否必须选中项目。
        /// </summary>
        [Category("IDataVerifiable"), Description("获取或设置控件是否必须选中项目。")]
        [DefaultValue(false)]
        public bool MustInput
        {
            get { return this._mustInput; }
            set
            {
                if (this._mustInput != value)
                {
                    // The requirement goes to the inner list for validation and is also read by
                    // txtFilter_TextChanged to keep an item selected; the border is recomputed
                    // when it is switched on with the alert shown.
                    this._mustInput = value;
                    this.lstItem.MustInput = value;
                    if (this._mustInput && this._showMustInputAlert)
                    {
                        InvalidateBorder();
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置控件在验证输入错误时，如何提示。
        /// </summary>
        [Category("IDataVerifiable"), Description("获取或设置控件在验证输入错误时，如何提示。")]
        [DefaultValue(typeof(InputErrorAlert), "Validated")]
        public InputErrorAlert InputErrorAlert
        {
            get { return this._errorAlert; }
            set
            {
                if (this._errorAlert != value)
                {
                    // Only a change recomputes the border.
                    this._errorAlert = value;
                    this.InvalidateBorder();
                }
            }
        }

        /// <summary>
        /// 获取或设置控件是否显示必须输入项目提示。
        /// </summary>
        [DefaultValue(true)]
        [Category("IDataVerifiable"), Description("获取或设置控件是否显示必须输入项目提示。")]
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
        /// 获取或设置当验证不通过时，控件是否可以失去焦点。
        /// </summary>
        [Category("IDataVerifiable"), Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
        [DefaultValue(true)]
        public bool CanLostFocusOnError
        {
            get { return this._canLostFocusOnError; }
            // Read only by OnValidating; a change takes effect at the next validation and causes
            // no repaint.
            set { this._canLostFocusOnError = value; }
        }
        /// <summary>
        /// 获取控件校验时是否有错误。
        /// </summary>
        [Category("IDataVerifiable"), Description("获取控件校验时是否有错误。")]
        [DefaultValue(false)]
        public bool HasError
        {
            // True when any of three sources reports an error: a custom error from
            // SetCustomerError, the SetError flag, or the inner list's validation.
            get { return this._hasCustomerError || this._hasError || this.lstItem.HasError; }
        }
        /// <summary>
        /// 获取控件校验时的错误编码。
        /// </summary>
        [Category("IDataVerifiable"), Description("获取控件校验时的错误编码。")]
        [DefaultValue(typeof(ControlErrorCode), "DKC_0000")]
        public ControlErrorCode ErrorCode
        {
            get
            {
                // A custom error takes precedence: its code is always DKC_C001 and its message is
                // whatever SetCustomerError stored; otherwise code and message both come from the
                // inner list.
                if (this._hasCustomerError)
                {
                    return ControlErrorCode.DKC_C001;
                }
                else
                {
                    return this.lstItem.ErrorCode;
                }
            }
        }
        /// <summary>
        /// 获取控件校验时的错误信息。
        /// </summary>
        [Category("IDataVerifiable"), Description("获取控件校验时的错误编码。")]
        [DefaultValue(null)]
        public string ErrorMessage
        {
            get
            {
                if (this._hasCustomerError)
                {
                    return this._customerErrorMessage;
                }
                else
                {
                    return this.lstItem.ErrorMessage;
                }
            }
        }

        /// <summary>
        /// 获取或设置控件是否存在自定义的错误。
        /// </summary>
        /// <param name="hasError">是否存在错误</param>
        /// <param name="errorMessage">错误消息</param>
        public virtual void SetCustomerError(bool hasError, string errorMessage)
        {
            // Raises HasErrorChanged and repaints only when the flag or the message changes:
            // calling it with true and 'x' twice fires once, while a new message with the same
            // flag fires again.
            if (this._hasCustomerError != hasError || this._customerErrorMessage != errorMessage)
            {
                this._hasCustomerError = hasError;
                this._customerErrorMessage = errorMessage;

                OnHasErrorChanged(EventArgs.Empty);
                InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除自定义错误
        /// </summary>
        public virtual void ClearCustomerError()
        {
            // Same as SetCustomerError with false and null, so it does nothing when no custom
            // error and no message are stored.
            this.SetCustomerError(false, null);
        }

        /// <summary>
        /// 校验值
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateData()
        {
            // Validation is done entirely by the inner list; the border is recomputed before
            // returning, and only the list's result is returned.
            bool lstResult = this.lstItem.ValidateData();
            this.InvalidateBorder();

            return lstResult;
        }

        /// <summary>
        /// 清除值
        /// </summary>
        public virtual void ClearValue()
        {
            // The filter text is cleared first; if that changes the text, txtFilter_TextChanged
            // brings back the full list or removes the row filter before the list value is
            // cleared.
            this.txtFilter.ClearValue();
            this.lstItem.ClearValue();
        }

        /// <summary>
        /// 设置控件错误状态
        /// <remarks>__2020/8/26 创建__</remarks>
        /// </summary>
        /// <param name="hasError">是否存在错误</param>
        /// <param name="code">错误编码</param>
        /// <param name="args">错误消息参数</param>
        protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
        {
            // Change is judged on the flag and code only, so a repeat call with the same pair but
            // different args keeps the earlier message.
            if (this._hasError != hasError || this._errorCode != code)
            {
                this._hasError = hasError;
                this._errorCode = code;
                if (args != null && args.Length > 0)
                {
                    // With arguments, the code's description serves as a format string: a
                    // description with a {0} placeholder and one name as argument yields that name
                    // in the message.
                    this._errorMessage = string.Format(code.GetDescription(true), args);
                }
                else
                {
                    this._errorMessage = code.GetDescription(true);
                }

                // The event and border refresh come after the fields are stored, so handlers
                // already see the new state through HasError.
                OnHasErrorChanged(EventArgs.Empty);
                this.InvalidateBorder();
            }
        }

        /// <summary>
        /// 清除错误变更
        /// <remarks>__2020/8/31 创建__</remarks>
        /// </summary>
        protected void ClearError()
        {
            // Resets only this control's own flag, to no error with code DKC_0000; the inner
            // list's errors and any custom error are untouched.
            this.SetError(false, ControlErrorCode.DKC_0000);
        }

        #endregion

        #region IAsyncControl接口实现
        /// <summary>
        /// 开始异步操作
        /// <remarks>__2020/11/13 创建__</remarks>
        /// </summary>
        /// <param name="doFocus">是否需要设置焦点在控件上</param>
        public virtual void BeginAsync(ref bool doFocus)
        {
            // Reset first so a flag left from an earlier call does not restore focus.
            this._asyncBeginFocused = false;
            if (doFocus)
            {
                // Focus is remembered only when the caller asked for it and a child is active; the
                // control then takes over restoring focus and reports this by clearing doFocus.
                if (this.ActiveControl != null)
                {
                    this._asyncBeginFocused = true;
                    this._activeControl = this.ActiveControl;
                    doFocus = false;
                }
            }
            // The current Enabled state is saved before disabling, so a control that was already
            // disabled stays disabled after EndAsync.
            this._asyncBeginStatus = this.Enabled;
            this.Enabled = false;
        }
        /// <summary>
        /// 结束异步操作
        /// <remarks>__2020/11/13 创建__</remarks>
        /// </summary>
        public virtual void EndAsync()
        {
            // Enabled is restored before focus, since a disabled control cannot be made active.
            // Must follow BeginAsync: without it the stored state is its initial false and the
            // control ends up disabled.
            this.Enabled = this._asyncBeginStatus;
            if (this._asyncBeginFocused)
            {
                // Focus returns to the remembered child, and the field is cleared so it no longer
                // holds that child.
                this.ActiveControl = this._activeControl;
                this._activeControl = null;
            }
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Top strip holding the filter text box and the clear label; its one-pixel padding frames
        /// them.
        /// </summary>
        private System.Windows.Forms.Panel pnlFilter;
        /// <summary>
        /// The list that every forwarded ListBox member of this control reaches; the designer turns
        /// off its border, border color and must-input alert and sets its InputErrorAlert to None,
        /// so only the outer control shows state.
        /// </summary>
        private LstListBox lstItem;
        /// <summary>
        /// Fills the space under pnlFilter; its 1,0,1,1 padding leaves no gap between the filter
        /// strip and the list.
        /// </summary>
        private System.Windows.Forms.Panel pnlItem;
        /// <summary>
        /// Filter input; its error alert and must-input alert are off, so it shows no validation
        /// state of its own.
        /// </summary>
        private TxtTextBox txtFilter;
        /// <summary>
        /// Clear button, visible only while filter text is present; clicking it empties txtFilter.
        /// </summary>
        private System.Windows.Forms.Label lblClear;

        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer's components container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call disposes the child controls held in Controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化设计属性。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.txtFilter = new TxtTextBox();
            this.lblClear = new System.Windows.Forms.Label();
            this.pnlItem = new System.Windows.Forms.Panel();
            this.lstItem = new LstListBox();
            this.pnlFilter.SuspendLayout();
            this.pnlItem.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlFilter
            //
            this.pnlFilter.BackColor = Color.Transparent;
            this.pnlFilter.Controls.Add(this.txtFilter);
            this.pnlFilter.Controls.Add(this.lblClear);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.pnlFilter.Size = new System.Drawing.Size(120, 23);
            this.pnlFilter.TabIndex = 1;
            this.pnlFilter.Enter += new System.EventHandler(this.lstItem_Enter);
            this.pnlFilter.Leave += new System.EventHandler(this.lstItem_Leave);
            this.pnlFilter.MouseEnter += new System.EventHandler(this.lstItem_MouseEnter);
            this.pnlFilter.MouseLeave += new System.EventHandler(this.lstItem_MouseLeave);
            //
            // txtFilter
            //
            this.txtFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFilter.InputErrorAlert = Brisalin.WinForm.Controls.InputErrorAlert.None;
            this.txtFilter.Location = new System.Drawing.Point(1, 1);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.ShowMustInputAlert = false;
            this.txtFilter.Size = new System.Drawing.Size(100, 21);
            this.txtFilter.TabIndex = 0;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            this.txtFilter.Enter += new System.EventHandler(this.lstItem_Enter);
            this.txtFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyDown);
            this.txtFilter.Leave += new System.EventHandler(this.lstItem_Leave);
            this.txtFilter.MouseEnter += new System.EventHandler(this.lstItem_MouseEnter);
            this.txtFilter.MouseLeave += new System.EventHandler(this.lstItem_MouseLeave);
            //
            // lblClear
            //
            this.lblClear.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblClear.Image = global::Brisalin.WinForm.Controls.Properties.Resources.ClearInput_00;
            this.lblClear.Location = new System.Drawing.Point(101, 1);
            this.lblClear.Name = "lblClear";
            this.lblClear.Size = new System.Drawing.Size(18, 21);
            this.lblClear.TabIndex = 1;
            this.lblClear.Visible = false;
            this.lblClear.Click += new System.EventHandler(this.lblClear_Click);
            this.lblClear.Enter += new System.EventHandler(this.lstItem_Enter);
            this.lblClear.Leave += new System.EventHandler(this.lstItem_Leave);
            this.lblClear.MouseEnter += new System.EventHandler(this.lstItem_MouseEnter);
            this.lblClear.MouseLeave += new System.EventHandler(this.lstItem_MouseLeave);
            //
            // pnlItem
            //
            this.pnlItem.Controls.Add(this.lstItem);
            this.pnlItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlItem.Location = new System.Drawing.Point(0, 23);
            this.pnlItem.Name = "pnlItem";
            this.pnlItem.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.pnlItem.Size = new System.Drawing.Size(120, 63);
            this.pnlItem.TabIndex = 2;
            this.pnlItem.Enter += new System.EventHandler(this.lstItem_Enter);
            this.pnlItem.Leave += new System.EventHandler(this.lstItem_Leave);
            this.pnlItem.MouseEnter += new System.EventHandler(this.lstItem_MouseEnter);
            this.pnlItem.MouseLeave += new System.EventHandler(this.lstItem_MouseLeave);
            //
            // lstItem
            //
            this.lstItem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstItem.InputErrorAlert = Brisalin.WinForm.Controls.InputErrorAlert.None;
            this.lstItem.Location = new System.Drawing.Point(1, 0);
            this.lstItem.Name = "lstItem";
            this.lstItem.ShowBorderColor = false;
            this.lstItem.ShowMustInputAlert = false;
            this.lstItem.Size = new System.Drawing.Size(118, 62);
            this.lstItem.TabIndex = 1;
            this.lstItem.HasErrorChanged += new System.EventHandler(this.lstItem_HasErrorChanged);
            this.lstItem.Click += new System.EventHandler(this.lstItem_Click);
            this.lstItem.DoubleClick += new System.EventHandler(this.lstItem_DoubleClick);
            this.lstItem.Enter += new System.EventHandler(this.lstItem_Enter);
            this.lstItem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstItem_KeyDown);
            this.lstItem.Leave += new System.EventHandler(this.lstItem_Leave);
            this.lstItem.MouseEnter += new System.EventHandler(this.lstItem_MouseEnter);
            this.lstItem.MouseLeave += new System.EventHandler(this.lstItem_MouseLeave);
            //
            // FtlFilterListBox
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlItem);
            this.Controls.Add(this.pnlFilter);
            this.Name = "FtlFilterListBox";
            this.Size = new System.Drawing.Size(120, 86);
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            this.pnlItem.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
