#region 文件注解

//=========================================================
// 命名空间：Brisalin.WinForm.Controls
// 文件名称：CalCheckAllListBox.cs
// 描　　述：“提示、输入、校验”三合一，带全选功能的复选框项目列表框
//
// 如　　有：CalCheckAllListBox 中当前选定项是不存在的，与 SelectedItems、SelectedIndices /** 区分 **/
//=========================================================

#endregion

/** 注释：重写ToString，GetItemText **/

using System;
using System.Collections;//IList
using System.Collections.Generic;//IList<>
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;//MemberInfo,EventInfo
using System.Linq;
using Brisalin.Utilities;

namespace Brisalin.WinForm.Controls
{
	/// <summary>
	/// 带全选功能的复选框项目列表框。
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.CheckedListBox))]
	[DefaultEvent("ItemChecked")]//双击时出发的事件
	[DefaultProperty("Items")]
	[DefaultBindingProperty("SelectedValue")]
	[LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "SelectedValue")]//标识可以绑定的属性列表
	public class CalCheckAllListBox : UserControl, IPopupControl, IDataVerifiable, IMustInput, IDKControl, IAsyncControl
	{
		/** 字段 **/
		private bool _entered;
		private bool _mouseOver;
		private string _itemName;
		private bool _mustInput;
		private bool _hasError;
		private bool _hasCustomerError;
		private ControlErrorCode _errorCode;
		private string _errorMessage;
		private string _customerErrorMessage;
		private bool _asyncBeginStatus;
		private bool _asyncBeginFocused;
		private Control _activeControl;
		private System.ComponentModel.IContainer components;
		private ChkCheckBox chkAll;
		private System.Windows.Forms.Panel pnlAll;
		private CklCheckedListBox cklItem;
		private System.Windows.Forms.Panel pnlItem;
		/// <summary>
		/// Re-entrancy guard shared by the select-all box and the item list. Null means both
		/// handlers run. True means the select-all handler is pushing states into the items. False
		/// means a state is being pushed into the select-all box. Both handlers return at once
		/// while it has a value, so every path that sets it must set it back to null before
		/// returning.
		/// </summary>
		private bool? _isCheckAll;//如果不为null，则禁用checkbox组的事件
		/// <summary>
		/// Positions of the items that were checked the last time item clicks left the select-all
		/// box indeterminate. Choosing Indeterminate on the box checks exactly these positions
		/// again. They are positions, not items, so after the list changes they point at whatever
		/// now sits there.
		/// </summary>
		private List<int> _indeterminateIndices = new List<int>();//半选状态的项目集合
		private Color? _borderColor;
		private bool _showBorderColor = true;
		private InputErrorAlert _errorAlert = InputErrorAlert.Validated;
		private bool _showMustInputAlert = true;
		private bool _canLostFocusOnError = true;

		/** 需要重绘边框的窗口消息 **/
		private const int WM_PAINT = 0x000F;
		private const int WM_NCPAINT = 0x0085;
		private const int WM_CTLCOLOREDIT = 0x0133;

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
		private static readonly object EventHasErrorChanged = new object();

		/** 构造函数 **/
		public CalCheckAllListBox()
		{
			InitializeComponent();

			// Set after InitializeComponent, so it replaces the designer's White with
			// SystemColors.Window.
			BackColor = SystemColors.Window;
			BorderStyle = BorderStyle.FixedSingle;

			// These route wheel input from the box into the list, and clear the list selection
			// when the box takes focus.
			chkAll.MouseWheel += new MouseEventHandler(chkAll_MouseWheel);
			chkAll.GotFocus += new EventHandler(chkAll_GotFocus);
		}

		#region ListBox相关属性和方法

		/// <summary>
        /// 获取或设置控件的数据源。
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint)]
		[AttributeProvider(typeof(IListSource))]
        [DefaultValue(null)]
		[Description("获取或设置控件的数据源。")]
		[Category("ListControl")]//其中：ListControl、Design、Default、Data、Mouse、Key、Focus、Behavior
		public object DataSource
		{
			get { return cklItem.DataSource; }
			set { cklItem.DataSource = value; }
		}

		/// <summary>
		/// 获取或设置控件的显示的属性。
		/// </summary>
		[Category("ListControl")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[Description("获取或设置控件的显示的属性。")]
		public string DisplayMember
		{
			get { return cklItem.DisplayMember; }
            set { cklItem.DisplayMember = value; }
		}

		/// <summary>
		/// 当 DataSource 更改时发。
		/// </summary>
		[Category("ListControl")]
		[Description("当 DataSource 更改时发。")]
		public event EventHandler DataSourceChanged
		{
			add { cklItem.DataSourceChanged += value; }
			remove { cklItem.DataSourceChanged -= value; }
		}

		/// <summary>
		/// 当 DisplayMember 属性更改时发生。
		/// </summary>
		[Category("ListControl")]
		[Description("当 DisplayMember 属性更改时发生。")]
		public event EventHandler DisplayMemberChanged
		{
			add { cklItem.DisplayMemberChanged += value; }
			remove { cklItem.DisplayMemberChanged -= value; }
		}

		/// <summary>
		/// 获取或设置提供自定义格式设置行为的 System.IFormatProvider。
		/// </summary>
		[Browsable(false)]
		[Category("ListControl")]
		[DefaultValue(null)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Description("获取或设置提供自定义格式设置行为的 System.IFormatProvider。")]
		public IFormatProvider FormatInfo
		{
			get { return cklItem.FormatInfo; }
			set { cklItem.FormatInfo = value; }
		}

		/// <summary>
		/// 当 FormatInfo 属性的值更改时发生。
		/// </summary>
		[Browsable(false)]
		[Category("ListControl")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Description("当 FormatInfo 属性的值更改时发生。")]
		public event EventHandler FormatInfoChanged
		{
			add { cklItem.FormatInfoChanged += value; }
			remove { cklItem.FormatInfoChanged -= value; }
		}

		/// <summary>
		/// 获取或设置格式说明符字符，指示如何显示值。
		/// </summary>
		[Category("ListControl")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.FormatStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		[MergableProperty(false)]
		[Description("获取或设置格式说明符字符，指示如何显示值。")]
		public string FormatString
		{
			get { return cklItem.FormatString; }
			set { cklItem.FormatString = value; }
		}

		/// <summary>
		/// 当 FormatString 属性的值更改时发生。
		/// </summary>
		[Category("ListControl")]
		[Description("当 FormatString 属性的值更改时发生。")]
		public event EventHandler FormatStringChanged
		{
			add { cklItem.FormatStringChanged += value; }
			remove { cklItem.FormatStringChanged -= value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示是否将格式设置应用于控件的 DisplayMember 属性。
		/// </summary>
		[Category("ListControl")]
		[DefaultValue(false)]
		[Description("获取或设置一个值，该值指示是否将格式设置应用于控件的 DisplayMember 属性。")]
		public bool FormattingEnabled
		{
			get { return cklItem.FormattingEnabled; }
			set { cklItem.FormattingEnabled = value; }
		}

		/// <summary>
		/// 当 FormattingEnabled 属性的值更改时发生。
		/// </summary>
		[Category("ListControl")]
		[Description("当 FormattingEnabled 属性的值更改时发生。")]
		public event EventHandler FormattingEnabledChanged
		{
			add { cklItem.FormattingEnabledChanged += value; }
			remove { cklItem.FormattingEnabledChanged -= value; }
		}

		/// <summary>
		/// 在该控件绑定到数据值时发生。
		/// </summary>
		[Category("ListControl")]
		[Description("在该控件绑定到数据值时发生。")]
		public event ListControlConvertEventHandler Format
		{
			add { cklItem.Format += value; }
			remove { cklItem.Format -= value; }
		}

		/// <summary>
		/// 获取或设置由 DisplayMember 属性指定的成员属性的值。
		/// </summary>
		[Bindable(true)]
		[Browsable(false)]
		[Category("ListControl")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("获取或设置由 DisplayMember 属性指定的成员属性的值。")]
		public object SelectedValue
		{
			get { return cklItem.SelectedValue; }
			set { cklItem.SelectedValue = value; }
		}

		/// <summary>
		/// 当 SelectedValue 属性更改时发生。
		/// </summary>
		[Category("ListControl")]
		[Description("当 SelectedValue 属性更改时发生。")]
		public event EventHandler SelectedValueChanged
		{
			add { cklItem.SelectedValueChanged += value; }
			remove { cklItem.SelectedValueChanged -= value; }
		}

		/// <summary>
		/// 获取或设置一个属性，该属性将用作控件中的项的实际值。
		/// </summary>
		[Category("ListControl")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		[Description("获取或设置一个属性，该属性将用作控件中的项的实际值。")]
		public string ValueMember
		{
			get { return cklItem.ValueMember; }
			set { cklItem.ValueMember = value; }
		}

		/// <summary>
		/// 当 ValueMember 属性更改时发生。
		/// </summary>
		[Category("ListControl")]
		[Description("当 ValueMember 属性更改时发生。")]
		public event EventHandler ValueMemberChanged
		{
			add { cklItem.ValueMemberChanged += value; }
			remove { cklItem.ValueMemberChanged -= value; }
		}

		/// <summary>
		/// 返回指定项的显示值。
		/// </summary>
		/// <param name="item">System.Object 指定受影响的项所控制的对象。</param>
		/// <returns>对应于集合 item 参数的显示值。</returns>
		public string GetItemText(object item)
		{
			return cklItem.GetItemText(item);
		}

		/// <summary>
		/// 获取或设置多列显示中列的宽度。
		/// </summary>
		/// <value>多列显示中列的大小（以像素为单位）等于列的宽度。默认值为零；但是，如果 MultiColumn 属性设置为 true，则默认值为 94。</value>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// The value assigned is less than 0.
		/// -or-
		/// The value specified is greater than 255 when MultiColumn is false.
		/// </exception>
		/// <remarks>
		/// 若要在 Microsoft Visual Studio 调用属性浏览器面板的属性，请使用属性网格检查属性时，
		/// 请单击此属性的省略号 （…） 按钮以启动宽度值多列显示中列的编辑器。
		/// </remarks>
		[DefaultValue(0)]
		[Category("ListBox")]
		[Localizable(true)]
		[Description("获取或设置多列显示中列的宽度。")]
		public int ColumnWidth
		{
			get { return cklItem.ColumnWidth; }
			set { cklItem.ColumnWidth = value; }
		}

		/// <summary>
		/// 获取控件中的项之间的制表符的宽度。
		/// </summary>
		/// <value>包含控件中项之间的制表符位置的 System.Windows.Forms.ListBox.IntegerCollection。默认值为 null。</value>
		/// <remarks>
		/// 要使用此属性，必须将 UseCustomTabOffsets 属性设置为 true，并且 DrawMode 属性必须设置为支持可变高度项的某个选项。
		/// 选项卡偏移量整数是从控件的左边缘偏移的像素数。计算选项卡偏移量时，偏移量从客户端区域的左侧边缘开始。
		/// 这些偏移量都将根据绘图环境进行相应调整。
		/// 
		/// 此属性应在初始化控件时设置。
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("ListBox")]
		[Description("获取控件中的项之间的制表符的宽度。")]
		public System.Windows.Forms.ListBox.IntegerCollection CustomTabOffsets
		{
			get { return cklItem.CustomTabOffsets; }
		}

		/// <summary>
		/// 获取或设置控件的水平滚动条可滚动的宽度。
		/// </summary>
		/// <value>水平滚动条在控件中可滚动的宽度，默认值为 0。</value>
		/// <exception cref="System.ArgumentOutOfRangeException">值小于 0。</exception>
		/// <remarks>要确定项内容的宽度，请使用 GetItemWidth 方法。</remarks>
		[DefaultValue(0)]
		[Category("ListBox")]
		[Localizable(true)]
		[Description("获取或设置控件的水平滚动条可滚动的宽度。")]
		public int HorizontalExtent
		{
			get { return cklItem.HorizontalExtent; }
			set { cklItem.HorizontalExtent = value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示是否在控件中显示水平滚动条。
		/// </summary>
		/// <value>为 true 时水平滚动条将宽度扩展到项的最大宽度，否则为 false。</value>
		/// <remarks>无论项的数量是否不足以显示水平滚动条，都会添加水平滚动条</remarks>
		[DefaultValue(false)]
		[Category("ListBox")]
		[Localizable(true)]
		[Description("获取或设置一个值，该值指示是否在控件中显示水平滚动条。")]
		public bool HorizontalScrollbar
		{
			get { return cklItem.HorizontalScrollbar; }
			set { cklItem.HorizontalScrollbar = value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示控件是否应调整大小以避免只显示项的局部。
		/// </summary>
		/// <value>为 true 时控件调整大小以避免项的局部显示，否则为 false。默认值为 true。</value>
		/// <remarks>如果 IntegralHeight 属性为 false，则在调整控件大小时也不会调整其大小以避免只显示项的局部。</remarks>
		[DefaultValue(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("ListBox")]
		[Localizable(true)]
		[Description("获取或设置一个值，该值指示控件是否应调整大小以避免只显示项的局部。")]
		public bool IntegralHeight
		{
			get { return cklItem.IntegralHeight; }
			set { cklItem.IntegralHeight = value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示控件是否支持多列。
		/// </summary>
		/// <value>若控件支持多列则为 true，否则为 false。默认值为 false。</value>
		/// <remarks>
		/// 在大多数情况下，控件将切分为网格，每一项就是一个 MultiColumn 属性已设置为 true
		/// 显示一列是一个垂直分层的内容量很大。但是，如果 ColumnWidth 设置为 0。必要时使用
		/// WorkingSet，垂直滚动条将显示在附近的状态栏上。该行为的唯一例外是 DrawItem
		/// 属性设置为 OwnerDrawVariable 的情况。在这种情况下会显示一列。
		/// </remarks>
		[DefaultValue(false)]
		[Category("ListBox")]
		[Description("获取或设置一个值，该值指示控件是否支持多列。")]
		public bool MultiColumn
		{
			get { return cklItem.MultiColumn; }
			set { cklItem.MultiColumn = value; }
		}

		/// <summary>
		/// 获取控件中所有项的组合高度。
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Category("ListBox")]
		[Description("获取控件中所有项的组合高度。")]
		public int PreferredHeight
		{
			get { return cklItem.PreferredHeight; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示是否任何时候都显示垂直滚动条。
		/// </summary>
		[DefaultValue(false)]
		[Category("ListBox")]
		[Localizable(true)]
		[Description("获取或设置一个值，该值指示是否任何时候都显示垂直滚动条。")]
		public bool ScrollAlwaysVisible
		{
			get { return cklItem.ScrollAlwaysVisible; }
			set { cklItem.ScrollAlwaysVisible = value; }
		}

		/// <summary>
		/// 获取或设置控件中当前选定项的从零开始的索引。
		/// </summary>
		[Browsable(false)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("ListBox")]
		[Description("获取或设置控件中当前选定项的从零开始的索引。")]
		public virtual int SelectedIndex
		{
			get { return cklItem.SelectedIndex; }
			set { cklItem.SelectedIndex = value; }
		}

		/// <summary>
		/// 获取一个集合，该集合包含控件中所有当前选定项的从零开始的索引。
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("ListBox")]
		[Description("获取一个集合，该集合包含控件中所有当前选定项的从零开始的索引。")]
		public System.Windows.Forms.ListBox.SelectedIndexCollection SelectedIndices
		{
			get { return cklItem.SelectedIndices; }
		}

		/// <summary>
		/// 获取或设置控件中的当前选定项。
		/// </summary>
		[Browsable(false)]
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("ListBox")]
		[Description("获取或设置控件中的当前选定项。")]
		public object SelectedItem
		{
			get { return cklItem.SelectedItem; }
			set { cklItem.SelectedItem = value; }
		}

		/// <summary>
		/// 获取包含控件中当前选定项的集合。
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("ListBox")]
		[Description("获取包含控件中当前选定项的集合。")]
		public System.Windows.Forms.ListBox.SelectedObjectCollection SelectedItems
		{
			get { return cklItem.SelectedItems; }
		}

		/// <summary>
		/// 获取或设置在控件中选择项所用的方法。
		/// </summary>
		[DefaultValue(SelectionMode.One)]
		[Category("ListBox")]
		[Description("获取或设置在控件中选择项所用的方法。")]
		public virtual SelectionMode SelectionMode
		{
			get { return cklItem.SelectionMode; }
			set { cklItem.SelectionMode = value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示控件中的项是否按字母顺序排序。
		/// </summary>
		/// <value>
		/// 若控件中的项按字母顺序排序则为 true，否则为 false，False 为默认值。
		/// </value>
		[DefaultValue(false)]
		[Category("ListBox")]
		[Description("获取或设置一个值，该值指示控件中的项是否按字母顺序排序。")]
		public bool Sorted
		{
			get { return cklItem.Sorted; }
			set { cklItem.Sorted = value; }
		}

		/// <summary>
		/// 获取或搜索控件中当前选定项的文本。
		/// </summary>
		[Browsable(false)]
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Category("ListBox")]
		[Description("获取或搜索控件中当前选定项的文本。")]
		public virtual string ItemText
		{
            get { return cklItem.Text; }
			set { cklItem.Text = value; }
		}

		/// <summary>
		/// 获取或设置控件中第一个可见项的索引。
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("ListBox")]
		[Description("获取或设置控件中第一个可见项的索引。")]
		public int TopIndex
		{
			get { return cklItem.TopIndex; }
			set { cklItem.TopIndex = value; }
		}

		/// <summary>
		/// 获取或设置一个值，它指示控件在通过使用 CustomTabOffsets 整数数组绘制字符串时是否识别并展开制表符。
		/// </summary>
		/// <value>为 true 时控件在通过使用 CustomTabOffsets 整数数组绘制字符串时将识别并展开制表符，否则为 false。</value>
		/// <remarks>必须将 DrawMode 属性设置为 OwnerDrawFixed 或 OwnerDrawVariable 才能将 UseCustomTabOffsets 设置为 true。
		/// 如果 DrawMode 属性设置为 Normal 或者 UseTabStops 属性设置为 false，则将 UseCustomTabOffsets 设置为 true 无效。
		/// 在创建控件之前设置此属性的值。</remarks>
		[Browsable(false)]
		[DefaultValue(false)]
		[Category("ListBox")]
		[Description("获取或设置一个值，它指示控件在通过使用 CustomTabOffsets 整数数组绘制字符串时是否识别并展开制表符。")]
		public bool UseCustomTabOffsets
		{
			get { return cklItem.UseCustomTabOffsets; }
			set { cklItem.UseCustomTabOffsets = value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示控件在绘制其字符串时是否可识别和展开制表符。
		/// </summary>
		/// <value>为 true 时控件识别和扩展绘制的字符串中的制表符，否则为 false。默认值为 true。</value>
		/// <remarks>
		/// 如果不将此属性设置为 true，则字符串中的制表符绘制为空白字符。
		/// 不能将 UseTabStops 属性设置为 false，而 UseCustomTabOffsets 属性设置为 true。
		/// 尝试这样做会导致 UseCustomTabOffsets 属性也设置为 false。
		/// </remarks>
		[DefaultValue(true)]
		[Category("ListBox")]
		[Description("获取或设置一个值，该值指示控件在绘制其字符串时是否可识别和展开制表符。")]
		public bool UseTabStops
		{
			get { return cklItem.UseTabStops; }
			set { cklItem.UseTabStops = value; }
		}

		/// <summary>
		/// 在单击 Item 控件时发生。
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("ListBox")]
		[Description("在单击 Item 控件时发生。")]
		public event EventHandler ItemClick
		{
			add { cklItem.Click += value; }
			remove { cklItem.Click -= value; }
		}

		/// <summary>
		/// 在所有者绘制的 Item 在视觉外观更改时发生。
		/// </summary>
		[Category("ListBox")]
		[Description("在所有者绘制的 Item 在视觉外观更改时发生。")]
		public event DrawItemEventHandler DrawItem
		{
			add { cklItem.DrawItem += value; }
			remove { cklItem.DrawItem -= value; }
		}

		/// <summary>
		/// 当用户使用鼠标指针单击 Item 控件时发生。
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("ListBox")]
		[Description("当用户使用鼠标指针单击 Item 控件时发生。")]
		public event MouseEventHandler ItemMouseClick
		{
			add { cklItem.MouseClick += value; }
			remove { cklItem.MouseClick -= value; }
		}

		/// <summary>
		/// 在 SelectedIndex 属性或 SelectedIndices集合更改后发生。
		/// </summary>
		[Category("ListBox")]
		[Description("在 SelectedIndex 属性或 SelectedIndices集合更改后发生。")]
		public event EventHandler SelectedIndexChanged
		{
			add { cklItem.SelectedIndexChanged += value; }
			remove { cklItem.SelectedIndexChanged -= value; }
		}

		/// <summary>
		/// 当 Text 属性更改时发生。
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Category("ListBox")]
		[Description("当 Text 属性更改时发生。")]
		public event EventHandler ItemTextChanged
		{
			add { cklItem.TextChanged += value; }
			remove { cklItem.TextChanged -= value; }
		}

		/// <summary>
		/// 提供了一种方法来阻止控件重绘，该方法通过在添加或删除项之前应在控件中的重绘加以抑制来加速控件初始化。
		/// 在代码中调用 BeginUpdate 方法后，再在代码中调用 EndUpdate 方法，在对对象进行初始化时避免重绘控件。
		/// </summary>
		public void BeginUpdate()
		{
			cklItem.BeginUpdate();
		}

		/// <summary>
		/// 取消选择控件中的所有项。
		/// </summary>
		/// <remarks>
		/// 当 SelectionMode 属性设置为 SelectionMode.None 或 SelectionMode.One 时，此方法不起作用.
		/// 此方法与将 SelectedIndex 属性更改为 -1 起同样的作用，可用的功能完全相同。</remarks>
		public void ClearSelected()
		{
			cklItem.ClearSelected();
		}

		/// <summary>
		/// 结束 BeginUpdate() 方法的重绘控件抑制。
		/// </summary>
		public void EndUpdate()
		{
			cklItem.EndUpdate();
		}

		/// <summary>
		/// 从 ListBox 的起始位置开始，搜索控件中第一个以指定字符串开头的项。
		/// </summary>
		/// <param name="s">
		/// 包含搜索文本的 System.String。s 参数是不区分大小写的。
		/// </param>
		/// <returns>
		/// 如果找到，则为 s 中可查找的第一个项的从零开始的索引。
		/// 如果搜索失败或 s 为 null，则返回 ListBox.NoMatches。
		/// </returns>
		public int FindString(string s)
		{
			return cklItem.FindString(s);
		}

		/// <summary>
		/// 从指定的索引位置开始，搜索控件中第一个以指定字符串开头的项。
		/// </summary>
		/// <param name="s">
		/// 包含搜索文本的 System.String。s 参数不区分大小写。
		/// </param>
		/// <param name="startIndex">
		/// 开始搜索的字符串的从零开始的索引。
		/// </param>
		/// <returns>
		/// 如果找到，则为 s 中可查找的第一个项的从零开始的索引。
		/// 如果搜索失败或 s 为 null，则返回 ListBox.NoMatches。
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// startIndex 小于 -1-或- startIndex 大于等于列表框中的项数。
		/// </exception>
		/// <remarks>搜索是从 startIndex+1 开始搜索起的，以与其他返回索引的列表框方法的行为保持一致。
		/// 使用 startIndex 等于要搜索的列的开始的搜索。 例如，如果 startIndex 为2（搜索从索引3开始继续执行）返回索引5而不是返回3，则搜索只达到5为止。</remarks>
		public int FindString(string s, int startIndex)
		{
			return cklItem.FindString(s, startIndex);
		}

		/// <summary>
		/// 查找在 ListBox 中与指定字符串匹配的第一个项。
		/// </summary>
		/// <param name="s">要搜索的 System.String。</param>
		/// <returns>
		/// 如果找到，则为 s 中对应该字符串的第一项的从零开始的索引。
		/// 如果搜索失败或 Null，则返回 ListBox.Nomatches。
		/// </returns>
		/// <remarks>
		/// FindStringExact 方法在列表中搜索与 s 参数的值相匹配的字符串。要成为匹配项，项必须与 s 的整个内容相同。比较不区分大小写。
		/// 
		/// 如果找到匹配项，则返回匹配的项的索引。如果未找到匹配项，则返回 ListBox.NoMatches。
		/// 如果 s 设置为 null，则将返回 ListBox.NoMatches。
		/// </remarks>
		public int FindStringExact(string s)
		{
			return cklItem.FindStringExact(s);
		}

		/// <summary>
		/// 从指定的索引位置开始，搜索控件中第一个以指定字符串开头的项。
		/// </summary>
		/// <param name="s">
		/// 包含搜索文本的 System.String。s 参数是不区分大小写的。
		/// </param>
		/// <param name="startIndex">
		/// 开始搜索的字符串的从零开始的索引。
		/// </param>
		/// <returns>
		/// 如果找到，则为 s 中可查找的第一个项的从零开始的索引。
		/// 如果搜索失败或 s 为 null，则返回 ListBox.NoMatches。搜索是从 startIndex+1 开始搜索起的，以与其他返回索引的列表框方法的行为保持一致。
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// startIndex 小于 -1-或- startIndex 大于等于列表框中的项数。
		/// </exception>
		/// <remarks>
		/// 使用 startIndex 等于要搜索的列的开始的搜索。
		/// 例如，如果 startIndex 为 2（搜索从索引 3 继续执行）返回索引 5 而不是返回 3，则搜索只达到 5。
		/// </remarks>
		public int FindStringExact(string s, int startIndex)
		{
			return cklItem.FindStringExact(s, startIndex);
		}

		/// <summary>
		/// 返回控制中的项在屏幕中的高度（以像素为单位）。
		/// </summary>
		/// <param name="index">要返回项大小的索引。</param>
		/// <returns>项的高度（以像素为单位）。</returns>
		public int GetItemHeight(int index)
		{
			return cklItem.GetItemHeight(index);
		}

		/// <summary>
		/// 返回一个控件中项的边框。
		/// </summary>
		/// <param name="index">
		/// System.Int32 要返回其边框的 ListBox.ObjectCollection 中项的索引。
		/// </param>
		/// <returns>
		/// System.Windows.Forms.Rectangle 项的边框。
		/// </returns>
		public Rectangle GetItemRectangle(int index)
		{
			return cklItem.GetItemRectangle(index);
		}

		/// <summary>
		/// 返回一个值，该值指示是否选定指定的项。
		/// </summary>
		/// <param name="index">表示 System.Windows.Forms.ListBox.ObjectCollection 中项的从零开始的索引。</param>
		/// <returns>如果选定指定的项，则为 true；否则为 false。</returns>
		public bool GetSelected(int index)
		{
			return cklItem.GetSelected(index);
		}

		/// <summary>
		/// 指示和特定的点是相关的项的位置。
		/// </summary>
		/// <param name="p">System.Drawing.Point 该对象包含在客户端坐标的位置。</param>
		/// <returns>
		/// 位置 p 处操作项的从零开始的索引。如果 p 值不对应到任何控制中的项返回 ListBox.NoMatches。
		/// </returns>
		public int IndexFromPoint(Point p)
		{
			return cklItem.IndexFromPoint(p);
		}

		/// <summary>
		/// 指示和特定的点是相关的项的位置。
		/// </summary>
		/// <param name="x">坐标中的 x 合作伙伴共同客户区。</param>
		/// <param name="y">y 坐标客户区。</param>
		/// <returns>
		/// 位置 (x，y） 的工作项的从零开始的索引。如果 (x，y） 值不对应到任何控制中的项返回 NoMatches。
		/// </returns>
		public int IndexFromPoint(int x, int y)
		{
			return cklItem.IndexFromPoint(x, y);
		}

		/// <summary>
		/// 强制 ListBox 控件使它的客户区无效并立即重绘本身和任何子控件。
		/// </summary>
		public virtual void ItemRefresh()
		{
			cklItem.Refresh();
		}

		/// <summary>
		/// 重置此控件的 BackColor 属性。
		/// </summary>
		public virtual void ItemResetBackColor()
		{
			cklItem.ResetBackColor();
		}

		/// <summary>
		/// 重置此控件的 ForeColor 属性。
		/// </summary>
		public virtual void ItemResetForeColor()
		{
			cklItem.ResetForeColor();
		}

		/// <summary>
		/// 选择或清除控件中的项。
		/// </summary>
		/// <param name="index">System.ListControl.ObjectCollection 中需要选定状态的项的从零开始的索引。</param>
		/// <param name="value">指定项是否选定。true 表示选定指定的项；false 表示取消选定。</param>
		public void SetSelected(int index, bool value)
		{
			cklItem.SetSelected(index, value);
		}

		/// <summary>
		/// 返回表示当前控件的 System.String。
		/// </summary>
		/// <returns>表示当前控件的 System.String。</returns>
		public string ToString()
		{
			// Declared without override, so it applies only when called through this type. Calls
			// through object or a base type use the inherited ToString.
			return cklItem.ToString();
		}

		#endregion

		#region CheckedListBox相关属性和方法

		/// <summary>
		/// 该控件中选中索引的集合。
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("CheckedListBox")]
		[Browsable(false)]
		[Description("该控件中选中索引的集合。")]
		public CheckedListBox.CheckedIndexCollection CheckedIndices
		{
			get { return cklItem.CheckedIndices; }
		}

		/// <summary>
		/// 该控件中选中项的集合
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("CheckedListBox")]
		[Browsable(false)]
		[Description("该控件中选中项的集合。")]//Selected
		public CheckedListBox.CheckedItemCollection CheckedItems
		{
			get { return cklItem.CheckedItems; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示当选定项时是否应切换复选框。
		/// </summary>
		[Category("CheckedListBox")]
		[DefaultValue(true)]
		[Description("获取或设置一个值，该值指示当选定项时是否应切换复选框。")]
		public bool CheckOnClick
		{
			get { return cklItem.CheckOnClick; }
			set { cklItem.CheckOnClick = value; }
		}

		/// <summary>
		/// 获取该控件中项的集合。
		/// </summary>
		[Category("CheckedListBox")]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		[Localizable(true)]//改为 true，用于翻译
		[Description("获取该控件中项的集合。")]
		public CheckedListBox.ObjectCollection Items
		{
			get { return cklItem.Items; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示复选框是否有 Flat 或 Normal 的 System.Windows.Forms.ButtonState。
		/// </summary>
		[DefaultValue(false)]
		[Category("CheckedListBox")]
		[Description("获取或设置一个值，该值指示复选框是否有 Flat 或 Normal 的 System.Windows.Forms.ButtonState。")]
		public bool ThreeDCheckBoxes
		{
			get { return cklItem.ThreeDCheckBoxes; }
			set { cklItem.ThreeDCheckBoxes = value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值确定是使用 System.Drawing.Graphics 类 (GDI+) 还是 System.Windows.Forms.TextRenderer 类 (GDI) 呈现文本。
		/// </summary>
		[DefaultValue(false)]
		[Category("CheckedListBox")]
		[Description("获取或设置一个值，该值确定是使用 System.Drawing.Graphics 类 (GDI+) 还是 System.Windows.Forms.TextRenderer 类 (GDI) 呈现文本。")]
		public bool UseCompatibleTextRendering
		{
			get { return cklItem.UseCompatibleTextRendering; }
			set
			{
				// Both children get the setting, so the box text and the item text render the same
				// way.
				cklItem.UseCompatibleTextRendering = value;
				chkAll.UseCompatibleTextRendering = value;
			}
		}

		/// <summary>
		/// 当某项的选中状态更改时发生。
		/// </summary>
		[Category("CheckedListBox")]
		[Description("当某项的选中状态更改时发生。")]
		public event ItemCheckEventHandler ItemCheck
		{
			add { cklItem.ItemCheck += value; }
			remove { cklItem.ItemCheck -= value; }
		}

		/// <summary>
		/// 获取指定索引处的项目的选中状态。
		/// </summary>
		/// <param name="index">获取选中状态的索引。</param>
		/// <returns>如果指定索引处的项为选中状态，则为 true；否则为 false。</returns>
		public bool GetItemChecked(int index)
		{
			return cklItem.GetItemChecked(index);
		}

		/// <summary>
		/// 获取指定索引处的项目的选中状态。
		/// </summary>
		/// <param name="index">获取选中状态的索引。</param>
		/// <returns>选中状态。</returns>
		public CheckState GetItemCheckState(int index)
		{
			return cklItem.GetItemCheckState(index);
		}

		/// <summary>
		/// 设置指定索引处的项目的选中状态。
		/// </summary>
		/// <param name="index">要设置选中状态的索引。</param>
		/// <param name="value">如果应选中该项，则为 true；否则为 false。</param>
		public void SetItemChecked(int index, bool value)
		{
			cklItem.SetItemChecked(index, value);
		}

		/// <summary>
		/// 设置指定索引处的项目的选中状态。
		/// </summary>
		/// <param name="index">要设置选中状态的索引。</param>
		/// <param name="value">选中状态。</param>
		public void SetItemCheckState(int index, CheckState value)
		{
			cklItem.SetItemCheckState(index, value);
		}

		/// <summary>
		/// 获取选中的文本。
		/// </summary>
		[Category("CklCheckedListBox")]
		[DefaultValue(null)]
		[Description("获取选中的文本。")]
		public string[] CheckedTexts
		{
			get { return cklItem.CheckedTexts; }
		}

		/// <summary>
		/// 获取选中的值。
		/// </summary>
		[Category("CklCheckedListBox")]
		[DefaultValue(null)]
		[Description("获取选中的值。")]
		public object[] CheckedValues
		{
			get { return cklItem.CheckedValues; }
		}

		/// <summary>
		/// 获取选中项的文本表示形式，用【,】隔开。
		/// </summary>
		[Category("CklCheckedListBox")]
		[DefaultValue(null)]
		[Description("获取选中项的文本表示形式，用【,】隔开。")]
		public string CheckedText
		{
			get { return cklItem.CheckedText; }
		}

		/// <summary>
		/// 获取选中项的值，用【,】隔开。
		/// </summary>
		[Category("CklCheckedListBox")]
		[DefaultValue(null)]
		[Description("获取选中项的值，用【,】隔开。")]
		public string CheckedValue
		{
			get { return cklItem.CheckedValue; }
		}

		/// <summary>
		/// 发生在控件被选中后发生。
		/// </summary>
		[Category("CklCheckedListBox")]
		[Description("当某项的选中状态更改后发生。")]
		public event ItemCheckedEventHandler ItemChecked
		{
			add { cklItem.ItemChecked += value; }
			remove { cklItem.ItemChecked -= value; }
		}

		/// <summary>
		/// 获取相应的项的值。
		/// </summary>
		/// <param name="item">项。</param>
		/// <returns></returns>
		public virtual object GetItemValue(object item)
		{
			return cklItem.GetItemValue(item);
		}

		/// <summary>
		/// 返回选中项的文本表示。
		/// </summary>
		/// <returns>选中项的集合text。</returns>
		public virtual List<string> GetCheckedItemTexts()
		{
			return cklItem.GetCheckedItemTexts();
		}

		/// <summary>
		/// 返回选中项的值。
		/// </summary>
		/// <returns>选中项的集合。</returns>
		public virtual List<object> GetCheckedItemValues()
		{
			return cklItem.GetCheckedItemValues();
		}

		/// <summary>
		/// 返回选中项的值。
		/// </summary>
		/// <returns></returns>
		public virtual List<T> GetCheckedItemValues<T>()
		{
			return cklItem.GetCheckedItemValues<T>();
		}

		/// <summary>
		/// 设置全部项目的选中状态。
		/// </summary>
		/// <param name="value">是否选中所有项目。</param>
		public virtual void SetAllItemsChecked(bool value)
		{
			if (value)
			{
				// Goes through the select-all box, so the box's rules apply. False with MustInput
				// set ends with every item checked, and true with an empty list ends unchecked.
				chkAll.CheckState = CheckState.Checked;
			}
			else
			{
				chkAll.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// 设置全部项目的指定选中状态。
		/// </summary>
		/// <param name="value">选中状态。</param>
		public virtual void SetAllItemsChecked(CheckState value)
		{
			// Indeterminate restores the saved positions, or ends unchecked when none are saved.
			chkAll.CheckState = value;
		}

		/// <summary>
		/// 获取全部项目的选中状态。
		/// </summary>
		public virtual CheckState GetItemsCheckState()
		{
			// Returns the box's state, which the item handler keeps in step with the items.
			return chkAll.CheckState;
		}

		/// <summary>
		/// 设置指定项的值。
		/// </summary>
		/// <param name="value">选中状态。</param>
		/// <param name="items">选中的项，可为单结果、多结果、空。</param>
		public virtual void SetItemCheckedByItem(bool value, params object[] items)
		{
			cklItem.SetItemCheckedByItem(value, items);
		}

		/// <summary>
		/// 设置指定项的值。
		/// </summary>
		/// <param name="value">选中状态。</param>
		/// <param name="itemValues">选中的项的值，可为单值、多值、空。</param>
		public virtual void SetItemCheckedByValue(bool value, params object[] itemValues)
		{
			cklItem.SetItemCheckedByValue(value, itemValues);
		}

		/// <summary>
		/// 设置指定索引处的项目的选中状态。
		/// </summary>
		/// <param name="indexs">要设置选中状态的索引。</param>
		/// <param name="value">如果应选中该项，则为 true；否则为 false。</param>
		public void SetItemChecked(bool value, params int[] indexs)
		{
			cklItem.SetItemChecked(value, indexs);
		}
		#endregion

		#region 全选复选框相关的属性和方法

		/// <summary>
		/// 获取或设置全选CheckBox的Text。
		/// </summary>
		[DefaultValue("全部")]
		[Category("CustomerEx")]
		[Description("获取或设置全选CheckBox的Text。")]
		public string TextAll
		{
			get { return chkAll.Text; }
			set { chkAll.Text = value; }
		}

		/// <summary>
		/// 获取或设置一个值，该值指示此全选是否允许三种复选状态而不是两种。
		/// </summary>
		[Category("CustomerEx")]
		[DefaultValue(false)]
		[Description("获取或设置一个值，该值指示此全选是否允许三种复选状态而不是两种。")]
		public bool ThreeState
		{
			get { return chkAll.ThreeState; }
			set
			{
				chkAll.ThreeState = value;

				//取消复选前的状态
				if (!value)
				{
					// Turning three-state off drops the saved positions. After it is turned back
					// on, Indeterminate has nothing to restore until items are clicked into a
					// partial state again.
					_indeterminateIndices.Clear();
				}
			}
		}

		#endregion

		#region 可重写的属性

		/// <summary>
		/// 获取或设置全部项目的选中状态。
		/// </summary>
		[DefaultValue(typeof(CheckState),"Unchecked")]
		[Category("CustomerEx")]
		[Description("获取或设置全部项目的选中状态。")]
		public CheckState CheckedState
		{
			get { return chkAll.CheckState; }
			// Setting this goes through the select-all box with the same rules as
			// SetAllItemsChecked.
			set { chkAll.CheckState = value; }
		}

		/// <summary>
		/// 获取或设置控件的背景色。
		/// </summary>
		[DefaultValue(typeof(Color), "Window")]
		public override Color BackColor
		{
			get
			{
				Color c = base.BackColor;

				//如果是空，则返回默认
				if (c.IsEmpty)
				{
					return SystemColors.Window;
				}

				return c;
			}
			set
			{
				//如果是空，则设置默认值
				if (value.IsEmpty)
				{
					// Assigning Color.Empty, which would normally reset to the parent's colour,
					// stores SystemColors.Window instead.
					base.BackColor = SystemColors.Window;
				}
				else
				{
					base.BackColor = value;
				}
			}
		}

		/// <summary>
		/// 获取或设置控件的外边框样式。
		/// </summary>
		[DefaultValue(typeof(BorderStyle), "FixedSingle")]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public new BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		#endregion

		#region 重写父类的protected方法

		#region IPopupControl

		/// <summary>
		/// HasError 改变后触发的事件。
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnHasErrorChanged(EventArgs e)
		{
			EventHandler h = (EventHandler)Events[EventHasErrorChanged];

			if (h != null)
			{
				h(this, e);
			}
		}
		#endregion

		/// <summary>
		/// 当 Font 改变后触发的事件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			// Children are updated explicitly on every change, so they follow this control even if
			// one was given its own value. The colour, IME and right-to-left overrides below do
			// the same.
			chkAll.Font = this.Font;
			cklItem.Font = this.Font;
		}

		/// <summary>
		/// 当 BackColor 改变后触发的事件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);

			pnlAll.BackColor = this.BackColor;
			pnlItem.BackColor = this.BackColor;
			chkAll.BackColor = this.BackColor;
			cklItem.BackColor = this.BackColor;
		}

		/// <summary>
		/// 当 ForeColor 改变后触发的事件。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged(e);

			pnlAll.ForeColor = this.ForeColor;
			pnlItem.ForeColor = this.ForeColor;
			chkAll.ForeColor = this.ForeColor;
			cklItem.ForeColor = this.ForeColor;
		}

		/// <summary>
		/// 当 ImeMode 改变后触发的事件。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnImeModeChanged(EventArgs e)
		{
			base.OnImeModeChanged(e);

			pnlAll.ImeMode = this.ImeMode;
			pnlItem.ImeMode = this.ImeMode;
			chkAll.ImeMode = this.ImeMode;
			cklItem.ImeMode = this.ImeMode;
		}

		/// <summary>
		/// 当 RightToLeft 改变后触发的事件。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);

			pnlAll.RightToLeft = this.RightToLeft;
			pnlItem.RightToLeft = this.RightToLeft;
			chkAll.RightToLeft = this.RightToLeft;
			cklItem.RightToLeft = this.RightToLeft;
		}

		/// <summary>
		/// 当输入进入控件后触发的事件。
		/// 相关：GotFocus、OnFocus。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnter(EventArgs e)
		{
			// Entered is set here and cleared only in OnValidated, not in OnLeave, so the focus
			// colour stays while validation is pending or cancelled.
			Entered = true;

			base.OnEnter(e);
		}

		/// <summary>
		/// 当输入进入controlContainer的子控件getFocus后触发的事件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		/// <summary>
		/// 当输入离开controlContainer的子控件lostFocus后触发的事件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
		}

		/// <summary>
		/// 当输入离开控件后触发的事件。
		/// 相关：LostFocus、OnFocus、OnValidating。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
		}

		/// <summary>
		/// 当验证控件时触发的事件。
		/// 相关：OnValidated、OnLeave。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);

			// Keeps focus in the control while any error source is set and CanLostFocusOnError is
			// false. The base call runs first, so Validating handlers see the event before the
			// cancel is applied.
			if (HasError && !_canLostFocusOnError)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 当控件结束验证时触发的事件。
		/// 相关：OnValidating。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidated(EventArgs e)
		{
			// OnValidating may cancel, so this runs only when focus was allowed to leave.
			Entered = false;

			base.OnValidated(e);
		}

		/// <summary>
		/// 当鼠标进入控件时触发的事件。
		/// 相关：MouseEnter、OnMouseMove。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			MouseOver = true;

			base.OnMouseEnter(e);
		}

		/// <summary>
		/// 当鼠标离开控件时触发的事件。
		/// 相关：MouseLeave。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			MouseOver = false;
		}

		/// <summary>
		/// 当鼠标在控件中移动时触发的事件。
		/// 相关：MouseMove、OnMouseEnter。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
		}

		/// <summary>
		/// 当用鼠标按下控件时触发的事件。
		/// 相关：MouseDown、OnMouseUp。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		/// <summary>
		/// 当用鼠标松开控件时触发的事件。
		/// 相关：MouseUp、OnMouseDown。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
		}

		/// <summary>
		/// 指定的消息传送给窗体之前触发的事件。
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			//对于边框颜色的处理
			if (m.Msg == WM_PAINT || m.Msg == WM_NCPAINT || m.Msg == WM_CTLCOLOREDIT)
			{
				// Runs after the default handling so the coloured border is drawn over what the
				// base painted. _borderColor is the value last computed by InvalidateBorder.
				BorderColorPaint.WmBorderPaint(_borderColor, this.Width, this.Height, ref m);
			}
		}
		#endregion

		#region 相应子控件的事件

		/// <summary>
		/// 处理输入进入cklItem的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cklItem_Enter(object sender, EventArgs e)
		{
			// The panels, the box and the list all forward Enter, Leave, MouseEnter and MouseLeave
			// here, so focus or the mouse on any part counts as being on the whole control.
			OnEnter(e);
		}

		/// <summary>
		/// 处理输入离开cklItem的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cklItem_Leave(object sender, EventArgs e)
		{
			OnLeave(e);
		}

		/// <summary>
		/// 处理鼠标进入cklItem的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cklItem_MouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(e);
		}

		/// <summary>
		/// 处理鼠标离开cklItem的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cklItem_MouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}

		/// <summary>
		/// 处理鼠标点击全选pnl的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pnlAll_Click(object sender, EventArgs e)
		{
			if (chkAll.ThreeState)
			{
				// Cycles through the CheckState values in declaration order: Unchecked (0) to
				// Checked (1) to Indeterminate (2), then 2 + 1 = 3 wraps back to 0. This handles
				// clicks on the panel margin around the box.
				int intCheckState = (int)chkAll.CheckState + 1;
				intCheckState = intCheckState > 2 ? 0 : intCheckState;
				chkAll.CheckState = (CheckState)intCheckState;
			}
			else
			{
				// Without ThreeState, a panel click only toggles between checked and unchecked.
				chkAll.Checked = !chkAll.Checked;
			}
		}

		/// <summary>
		/// 处理勾选全选chkAll的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkAll_CheckedChanged(object sender, EventArgs e)
		{
			//chkAll_CheckStateChanged已经处理负责的情况，不在不在此处理，否则重复调用。
		}

		/// <summary>
		/// 处理全选chkAll的状态改变事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkAll_CheckStateChanged(object sender, EventArgs e)
		{
			// Returning here breaks the loop. Setting the box from the item handler, or from this
			// handler itself, raises this event again.
			if (_isCheckAll.HasValue) //如果_isCheckAll不为null，表示cklItem被禁用checkbox组的事件
			{
				return;
			}

			//如果没有列表项，则不选中
			if (cklItem.Items.Count == 0)
			{
				// With no items the box is forced back to unchecked. The guard makes the nested
				// CheckStateChanged return, and ValidateData is not run on this path.
				_isCheckAll = false;//禁用cklItem组的事件
				chkAll.Checked = false;
				_isCheckAll = null;//恢复cklItem组的事件
				return;
			}

			// From here on, item events raised by the bulk changes below are ignored, so the box
			// is not recomputed once per item.
			_isCheckAll = true;//禁用cklItem组的事件

			//根据chkAll的状态进行相应的处理：
			switch (chkAll.CheckState)
			{
				//chkAll选中 - 则将列表checkbox全部选中
				case CheckState.Checked:
					//如果选中状态有简单状态，则将选中状态修改为非简单状态，在将chkAll选中
					if (cklItem.SimpleChecked)
					{
						// The guard is lifted so any item events raised by the reset reach
						// cklItem_ItemChecked and update the box and the saved positions. The box
						// is then set from the resulting item states under the false guard, which
						// silences the nested call. This path returns without ValidateData.
						_isCheckAll = null;//恢复cklItem组的事件
						cklItem.ResetMustOrSimpleChecked();//将列表框的选中状态修改为必须选中或是全部非选中
						_isCheckAll = false;//禁用cklItem组的事件
						chkAll.CheckState = cklItem.GetItemsCheckState();//根据列表框的选中状态修改全选框的状态
						_isCheckAll = null;//恢复cklItem组的事件

						return;
					}

					//否则将列表框checkbox全部选中
					cklItem.SetItemsChecked(true);

					break;

				//chkAll非选中 - 则将列表checkbox全部非选中
				case CheckState.Unchecked:
					//如果列表是必须选中的，则全选check反向选中
					if (_mustInput)
					{
						// The guard is lifted before re-checking the box, so the nested
						// CheckStateChanged runs as Checked and checks every item. Unchecking with
						// MustInput set therefore ends with all items checked, and validation runs
						// in that nested call.
						_isCheckAll = null;//恢复cklItem组的事件
						chkAll.Checked = true;

						return;
					}

					//否则将列表框checkbox全部非选中
					cklItem.SetItemsChecked(false);

					break;

				case CheckState.Indeterminate:
					//如果选中状态有简单状态，则将选中状态修改为非简单状态
					if (cklItem.SimpleChecked)
					{
						// Same sequence as the Checked case: the reset runs with item events live,
						// then the box takes its state from the items.
						_isCheckAll = null;//恢复cklItem组的事件
						cklItem.ResetMustOrSimpleChecked();//将列表框的选中状态修改为必须选中或是全部非选中
						_isCheckAll = false;//禁用cklItem组的事件
						chkAll.CheckState = cklItem.GetItemsCheckState();//根据列表框的选中状态修改全选框的状态
						_isCheckAll = null;//恢复cklItem组的事件

						return;
					}
					//如果半选索引集合包含数据，则将和索引指定的项选中
					else if (_indeterminateIndices != null && _indeterminateIndices.Count > 0)
					{
						// Items at saved positions are checked and all others are unchecked. For
						// example, saved {1, 3} with five items checks 1 and 3 and unchecks 0, 2
						// and 4. Saved positions at or beyond the item count are never reached.
						// With the guard true, the item handler does not overwrite the saved list
						// while it is being read.
						_isCheckAll = true;//禁用cklItem组的事件
						for (int index = 0; index < cklItem.Items.Count; index++)
						{
							// Calls this control's (bool, params int[]) overload with a single
							// position.
							SetItemChecked(_indeterminateIndices.Contains(index), index);
						}
					}
					//既无简单状态，也无半选索引 - 将列表框checkbox全部非选中
					else
					{
						// Nothing is saved to restore, so the box goes to unchecked through a
						// nested event. That unchecks every item, or, with MustInput set, turns
						// the box back to checked.
						_isCheckAll = null;//恢复cklItem组的事件
						chkAll.Checked = false;

						return;
					}
					break;
			}

			// Every path that reaches here ran its bulk change under the true guard, and
			// validation runs once after it.
			_isCheckAll = null;//恢复cklItem组的事件

			ValidateData();
		}

		/// <summary>
		/// 处理每个列表框项目选中事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">ItemCheckEventArgs:e.Index && e.NewValue && e.CurrentValue</param>
		private void cklItem_ItemChecked(object sender, ItemCheckEventArgs e)
		{
			if (_isCheckAll.HasValue) //如果_isCheckAll已经赋过值，表示禁用了chkAll组的事件
			{
				return;
			}

			// The box is recomputed from the items under the false guard. The CheckStateChanged
			// this raises returns at once and does not push the state back into the items.
			_isCheckAll = false; //禁用全选组的事件

			//根据列表项的选中状态 修改 全选的状态
			chkAll.CheckState = cklItem.GetItemsCheckState();

			//如果为三种复选状态，则赋值_indeterminateIndices的索引集
			if (chkAll.ThreeState && chkAll.CheckState == CheckState.Indeterminate)
			{
				// The snapshot is taken only when the result is indeterminate. Reaching
				// all-checked or all-unchecked keeps the previous snapshot for a later restore.
				_indeterminateIndices.Clear();
				foreach (int index in cklItem.CheckedIndices)
				{
					_indeterminateIndices.Add(index);
				}
			}

			_isCheckAll = null;//恢复全选组的事件

			// 列表项选中项目为必须选中，则进行错误提示
			if (_mustInput)
			{
				// Only with MustInput set is the error state rechecked after an item click.
				ValidateData();
			}
		}

		/// <summary>
		/// 处理cklItem错误状态改变的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cklItem_HasErrorChanged(object sender, EventArgs e)
		{
			// Forwards the inner list's error change as this control's HasErrorChanged and
			// recomputes the border, since HasError includes the inner error.
			OnHasErrorChanged(e);
			InvalidateBorder();
		}

		/// <summary>
		/// 处理chkAll的快捷键事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkAll_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			switch (e.KeyCode)
			{
				//左、上
				case Keys.Left:
				case Keys.Up:

					// Arrow keys on the box move focus into the list and select the first item if
					// none is selected. With an empty list, the keys do nothing here.
					if (cklItem.Items.Count > 0)
					{
						cklItem.Focus();

						if (cklItem.SelectedIndex == -1)
						{
							cklItem.SelectedIndex = 0;
						}
					}
					break;

				//右、下
				case Keys.Right:
				case Keys.Down:

					if (cklItem.Items.Count > 0)
					{
						cklItem.Focus();

						if (cklItem.SelectedIndex == -1)
						{
							cklItem.SelectedIndex = 0;
						}
					}

					break;

				default: break;
			}
		}

		/// <summary>
		/// 处理全选鼠标滚屏事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkAll_MouseWheel(object sender, MouseEventArgs e)
		{
			// The wheel over the box moves focus into the list and selects the first item when
			// none is selected.
			if (cklItem.Items.Count > 0)
			{
				cklItem.Focus();

				if (cklItem.SelectedIndex == -1)
				{
					cklItem.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// 处理cklItem选中项改变时的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cklItem_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cklItem.SelectedIndex == -1)
			{
				// No selected item sends focus back to the select-all box. Together with
				// chkAll_GotFocus, this keeps "box focused" and "no item selected" in step.
				chkAll.Focus();
				return;
			}
		}

		/// <summary>
		/// 处理chkAll获取焦点事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkAll_GotFocus(object sender, EventArgs e)
		{
			// Clears the item highlight whenever the box takes focus.
			cklItem.SelectedIndex = -1;
		}

		#endregion

		#region 与控件外观有关的方法

		/// <summary>
		/// 控件显示后调用，如果默认聚焦控件为ChkCheck则聚焦控件
		/// </summary>
		public void FocusOnShown()
		{
			chkAll.Focus();
		}

		/// <summary>
		/// 重置cklItem内部的必须选中/半选不更改属性值
		/// </summary>
		protected virtual void ResetMustChecked()
		{
			cklItem.ResetMustOrSimpleChecked();
		}

		#endregion

		#region 边框颜色相关

		/// <summary>
		/// 重新绘制边框。
		/// </summary>
		private void InvalidateBorder()
		{
			// The colour depends on focus, hover and error state. A repaint is requested only when
			// the colour changes, so repeated calls with the same state do nothing.
			Color? tmpColor = BorderColorPaint.GetBorderColor(this, _entered, _mouseOver);

			if (tmpColor != _borderColor)
			{
				_borderColor = tmpColor;

				if (this.Parent == null)
				{
					Invalidate();
				}
				else
				{
					// With a parent, the parent invalidates the rectangle this control covers,
					// children included. Without one, only the control itself is invalidated.
					this.Parent.Invalidate(Bounds, true);
				}
			}
		}

		#endregion

		#region IPopupControl 成员

		/// <summary>
		/// 获取或设置控件的输入状态。
		/// 用于判断当前控件是否具有焦点。
		/// 相关：GotFocus、OnFocus。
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
				if (_entered != value)
				{
					_entered = value;

					InvalidateBorder();
				}
			}
		}

		/// <summary>
		/// 获取或设置控件的鼠标输入状态。
		/// 用于判断当前或鼠标是否已经进入控件。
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

		#endregion

		#region IDataVerifiable 成员

		/// <summary>
		/// 获取一个值，该值指示控件边框颜色是否显示。
		/// </summary>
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

		/// <summary>
		/// 获取或设置当前控件的项目名称。
		/// 控件出错后，将根据项目名称和错误编码生成错误提示消息。
		/// </summary>
		[DefaultValue(null)]
		[Category("IDataVerifiable")]
		[Description("获取或设置控件的项目名。")]
		public string CDItemName
		{
			get { return _itemName; }
			set { _itemName = value; cklItem.CDItemName = value; }
		}

		/// <summary>
		/// 获取或设置必须选择列表项。
		/// </summary>
		[DefaultValue(false)]
		[Category("IDataVerifiable")]
		[Description("获取或设置控件是否必须选中项目。")]
		public bool MustInput
		{
			get { return _mustInput; }
			set
			{
				if (_mustInput != value)
				{
					_mustInput = value;

					// The inner list gets the flag too. Turning it on repaints only when the
					// must-input alert is shown; the setter neither validates nor changes any
					// checks.
					cklItem.MustInput = value;

					if (_mustInput && _showMustInputAlert)
					{
						InvalidateBorder();
					}
				}
			}
		}

		/// <summary>
		/// 获取错误提示的方式。
		/// </summary>
		[DefaultValue(InputErrorAlert.Validated)]
		[Category("IDataVerifiable")]
		[Description("获取或设置控件在验证输入错误时，如何提示。")]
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

		/// <summary>
		/// 获取或设置必须选中列表项的提示模式。
		/// </summary>
		[DefaultValue(true)]
		[Category("IDataVerifiable")]
		[Description("获取或设置控件是否显示必须输入项目提示。")]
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

		/// <summary>
		///  获取或设置控件是否允许失去焦点 ，如果验证不合法。
		///  请慎重使用此属性。
		///  如果出现由于验证不合法无法失去焦点，预示着有异常的事件处理，
		///  而不是由于此属性没有设置。
		/// </summary>
		[DefaultValue(true)]
		[Category("IDataVerifiable")]
		[Description("获取或设置当验证不通过时，控件是否可以失去焦点。")]
		public bool CanLostFocusOnError
		{
			get { return _canLostFocusOnError; }
			set { _canLostFocusOnError = value; }
		}

		#endregion

		#region 扩展 IDataVerifiable 成员

		/// <summary>
		/// 获取一个值，该值指示控件是否有错误。
		/// </summary>
		[DefaultValue(false)]
		[Category("IDataVerifiable")]
		[Description("获取控件校验时是否有错误。")]
		public bool HasError
		{
			// Any of three sources makes the control report an error: a custom error, the
			// ValidateData result, or the inner list's own error.
			get { return _hasCustomerError || _hasError || cklItem.HasError; }
		}

		/// <summary>
		/// 获取发生错误时的错误编码。
		/// </summary>
		[DefaultValue(typeof(ControlErrorCode), "DKC_0000")]
		[Category("IDataVerifiable")]
		[Description("获取控件校验时的错误编码。")]
		public ControlErrorCode ErrorCode
		{
			get
			{
				// A custom error takes precedence, then the error ValidateData set; otherwise the
				// code comes from the inner list.
				if (_hasCustomerError)
				{
					return ControlErrorCode.DKC_C001;
				}
				if (_hasError)
				{
					return _errorCode;
				}

				return cklItem.ErrorCode;
			}
		}

		/// <summary>
		/// 获取发生错误时的错误消息 - 由自定义错误提供的错误消息。
		/// </summary>
		[DefaultValue(null)]
		[Category("IDataVerifiable")]
		[Description("获取控件校验时的错误编码。")]
		public string ErrorMessage
		{
			get
			{
				// As with ErrorCode, the custom message and then ValidateData's own message win over
				// the inner list's message.
				if (_hasCustomerError)
				{
					return _customerErrorMessage;
				}
				if (_hasError)
				{
					return _errorMessage;
				}

				return cklItem.ErrorMessage;
			}
		}

		#endregion

		#region 扩展 IDataVerifiable 成员

		/// <summary>
		/// 设置自定义错误提示。
		/// </summary>
		/// <param name="hasError">是否存在错误。</param>
		/// <param name="errorMessage">错误提示消息。</param>
		public virtual void SetCustomerError(bool hasError, string errorMessage)
		{
			// Nothing is raised when both the flag and the message are unchanged, so repeating the
			// same call does not repaint.
			if (_hasCustomerError != hasError || _customerErrorMessage != errorMessage)
			{
				_hasCustomerError = hasError;
				_customerErrorMessage = errorMessage;

				OnHasErrorChanged(EventArgs.Empty);

				InvalidateBorder();
			}
		}

		/// <summary>
		/// 清除自定义错误提示。
		/// </summary>
		public virtual void ClearCustomerError()
		{
			SetCustomerError(false, null);
		}

		/// <summary>
		/// 验证有效性。
		/// </summary>
		/// <returns></returns>
		public virtual bool ValidateData()
		{
			//变得自定义错误由外部处理，内部不验证
			//全选框、列表框是“必选项”，则验证其中项：至少有一项进行了选择，否则提示错误

			//是必须选择的项目
			if (_mustInput)
			{
				//则验证输入的判断
				if (CheckedState == CheckState.Unchecked)
				{
					// Reached only when the select-all box is unchecked. Checked and Indeterminate
					// both count as input; the items themselves are not counted.
					SetError(true, ControlErrorCode.DKC_0001, CDItemName);

					return false;
				}
			}

			// Clears only the error set by ValidateData; custom errors are left to
			// SetCustomerError and ClearCustomerError.
			ClearError();

			return true;
		}

		/// <summary>
		/// 清除值。
		/// </summary>
		public virtual void ClearValue()
		{
			chkAll.Checked = false;
			// Unchecking goes through the box, so with MustInput set the items end up checked. The
			// saved positions are dropped after that.
			_indeterminateIndices.Clear();
		}

		/// <summary>
		/// 设置错误提示
		/// </summary>
		/// <param name="hasError"></param>
		/// <param name="code"></param>
		/// <param name="args"></param>
		protected void SetError(bool hasError, ControlErrorCode code, params object[] args)
		{
			// The event and the repaint happen only when the flag or the code changes. A change of
			// arguments alone, such as a new CDItemName with the same code, keeps the old message.
			if (_hasError != hasError || _errorCode != code)
			{
				_hasError = hasError;
				_errorCode = code;

				// ValidateData passes CDItemName, so args holds one element even when the name is
				// null. string.Format writes a null argument as an empty string.
				if (args != null && args.Length > 0)
				{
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
		/// 清除错误提示
		/// </summary>
		protected void ClearError()
		{
			SetError(false, ControlErrorCode.DKC_0000);
		}

		#endregion

		#region IAsyncControl

		/// <summary>
		/// 异步事件开始时，锁定当前控件。
		/// </summary>
		/// <param name="doFocus">带返回值的引用参数，如果为true则在锁定后需要扫描窗体的控件集，将具有焦点的控件扫描出来。</param>
		public virtual void BeginAsync(ref bool doFocus)
		{
			_asyncBeginFocused = false;

			// The active child is remembered only when the caller asks for focus handling and one
			// exists. doFocus is then cleared so the caller skips its own scan for the focused
			// control.
			if (doFocus && ActiveControl != null)
			{
				_asyncBeginFocused = true;
				_activeControl = ActiveControl;

				doFocus = false;
			}

			// The enabled state is saved on every call, so BeginAsync and EndAsync must be paired;
			// a second BeginAsync before EndAsync would save false.
			_asyncBeginStatus = this.Enabled;
			this.Enabled = false;
		}

		/// <summary>
		/// 异步事件结束时，解锁当前控件。
		/// </summary>
		public virtual void EndAsync()
		{
			this.Enabled = _asyncBeginStatus;

			//如果异步调用过程中回写了聚焦标记，则需要将具有聚焦的控件聚焦。
			if (_asyncBeginFocused)
			{
				// Focus returns to the remembered child only if BeginAsync recorded one.
				ActiveControl = _activeControl;
				_activeControl = null;
			}
		}

		#endregion

		#region 自动生成的内容

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlAll = new System.Windows.Forms.Panel();
            this.chkAll = new Brisalin.WinForm.Controls.ChkCheckBox();
            this.pnlItem = new System.Windows.Forms.Panel();
            this.cklItem = new Brisalin.WinForm.Controls.CklCheckedListBox();
            this.pnlAll.SuspendLayout();
            this.pnlItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAll
            // 
            this.pnlAll.BackColor = System.Drawing.Color.Transparent;
            this.pnlAll.Controls.Add(this.chkAll);
            this.pnlAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAll.Location = new System.Drawing.Point(0, 0);
            this.pnlAll.Name = "pnlAll";
            this.pnlAll.Padding = new System.Windows.Forms.Padding(2, 1, 0, 0);
            this.pnlAll.Size = new System.Drawing.Size(120, 17);
            this.pnlAll.TabIndex = 1;
            this.pnlAll.Click += new System.EventHandler(this.pnlAll_Click);
            this.pnlAll.Enter += new System.EventHandler(this.cklItem_Enter);
            this.pnlAll.Leave += new System.EventHandler(this.cklItem_Leave);
            this.pnlAll.MouseEnter += new System.EventHandler(this.cklItem_MouseEnter);
            this.pnlAll.MouseLeave += new System.EventHandler(this.cklItem_MouseLeave);
            // 
            // chkAll
            // 
            this.chkAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkAll.Location = new System.Drawing.Point(2, 1);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(118, 16);
            this.chkAll.TabIndex = 0;
            this.chkAll.Text = "全部";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            this.chkAll.CheckStateChanged += new System.EventHandler(this.chkAll_CheckStateChanged);
            this.chkAll.Enter += new System.EventHandler(this.cklItem_Enter);
            this.chkAll.Leave += new System.EventHandler(this.cklItem_Leave);
            this.chkAll.MouseEnter += new System.EventHandler(this.cklItem_MouseEnter);
            this.chkAll.MouseLeave += new System.EventHandler(this.cklItem_MouseLeave);
            this.chkAll.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.chkAll_PreviewKeyDown);
            // 
            // pnlItem
            // 
            this.pnlItem.Controls.Add(this.cklItem);
            this.pnlItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlItem.Location = new System.Drawing.Point(0, 17);
            this.pnlItem.Name = "pnlItem";
            this.pnlItem.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlItem.Size = new System.Drawing.Size(120, 67);
            this.pnlItem.TabIndex = 2;
            this.pnlItem.Enter += new System.EventHandler(this.cklItem_Enter);
            this.pnlItem.Leave += new System.EventHandler(this.cklItem_Leave);
            this.pnlItem.MouseEnter += new System.EventHandler(this.cklItem_MouseEnter);
            this.pnlItem.MouseLeave += new System.EventHandler(this.cklItem_MouseLeave);
            // 
            // cklItem
            // 
            this.cklItem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cklItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cklItem.InputErrorAlert = Brisalin.WinForm.Controls.InputErrorAlert.None;
            this.cklItem.Location = new System.Drawing.Point(1, 0);
            this.cklItem.Name = "cklItem";
            this.cklItem.ShowBorderColor = false;
            this.cklItem.ShowMustInputAlert = false;
            this.cklItem.Size = new System.Drawing.Size(118, 67);
            this.cklItem.TabIndex = 1;
            this.cklItem.ItemChecked += new Brisalin.WinForm.Controls.ItemCheckedEventHandler(this.cklItem_ItemChecked);
            this.cklItem.HasErrorChanged += new System.EventHandler(this.cklItem_HasErrorChanged);
            this.cklItem.SelectedIndexChanged += new System.EventHandler(this.cklItem_SelectedIndexChanged);
            this.cklItem.Enter += new System.EventHandler(this.cklItem_Enter);
            this.cklItem.Leave += new System.EventHandler(this.cklItem_Leave);
            this.cklItem.MouseEnter += new System.EventHandler(this.cklItem_MouseEnter);
            this.cklItem.MouseLeave += new System.EventHandler(this.cklItem_MouseLeave);
            // 
            // CalCheckAllListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlItem);
            this.Controls.Add(this.pnlAll);
            this.Name = "CalCheckAllListBox";
            this.Size = new System.Drawing.Size(120, 84);
            this.pnlAll.ResumeLayout(false);
            this.pnlAll.PerformLayout();
            this.pnlItem.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		#endregion
		#endregion
	}
}
