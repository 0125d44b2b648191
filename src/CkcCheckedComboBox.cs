/*
 * Turns a combo box into a multi-select picker: its drop-down is a check-all list box, and the
 * combo's edit area shows the text of the checked items. Nearly every list-related property and
 * method passes straight through to the single private list box. Items, data binding and check
 * states therefore live in that list box, not in the combo's own item list. Each check change in
 * the list box refreshes the shown text through SetText and then runs ValidateData again, so a
 * required-input error appears or clears as items are toggled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 多选ComboBox框类。
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class CkcCheckedComboBox : PopupComboBox
    {
        /// <summary>
        /// The list box that holds all items, bindings and check states. The base class hosts it as
        /// the pop-up content and disposes it together with the combo.
        /// </summary>
        private CalCheckAllListBox _calListBox = new CalCheckAllListBox();
        /// <summary>
        /// 初始化 CkcCheckedComboBox 类的新实例。
        /// </summary>
        public CkcCheckedComboBox()
        {
            // The list box's own border, must-input alert and error alert are switched off.
            // Required-input errors for this control come only from the combo's ValidateData.
            this.FormattingEnabled = false;
            _calListBox.ShowMustInputAlert = false;
            _calListBox.InputErrorAlert = InputErrorAlert.None;
            _calListBox.ShowBorderColor = false;
            _calListBox.BorderStyle = BorderStyle.None;
            // Every later check change in the list box reaches the combo through this handler.
            _calListBox.ItemChecked += new ItemCheckedEventHandler(CalListBox_ItemChecked);
            // Assigning DropDownControl also makes the list box the pop-up host's content.
            this.DropDownControl = _calListBox;
            // The base already starts with this flag false, so this assignment changes nothing.
            // The native drop-down stays shrunk to one pixel, and left clicks on the combo toggle
            // the pop-up instead.
            this.ShowComboBoxDropDown = false;
        }
        #region 自定义列属性
        /// <summary>
        /// 获取或设置全选CheckBox的Text。
        /// </summary>
        [Description("获取或设置全选CheckBox的Text。")]
        [Category("CustomerEx")]
        [DefaultValue("全部")]
        public string TextAll
        {
            get { return _calListBox.TextAll; }
            set { _calListBox.TextAll = value; }
        }
        /// <summary>
        /// 获取或设置一个值，该值指示此全选是否允许三种复选状态而不是两种。
        /// </summary>
        [Description("获取或设置一个值，该值指示此全选是否允许三种复选状态而不是两种。")]
        [Category("CustomerEx")]
        [DefaultValue(false)]
        public bool ThreeState
        {
            get { return _calListBox.ThreeState; }
            set { _calListBox.ThreeState = value; }
        }

        /// <summary>
        /// These read-only values come from the list box each time they are read, so they follow
        /// the current check state without any copy held in the combo.
        /// </summary>
        [Description("获取选中的文本。")]
        [Category("CklCheckedListBox")]
        [DefaultValue(null)]
        public string[] CheckedTexts
        {
            get
            {
                return _calListBox.CheckedTexts;
            }
        }
        [Description("获取选中的值。")]
        [Category("CklCheckedListBox")]
        [DefaultValue(null)]
        public object[] CheckedValues
        {
            get
            {
                return _calListBox.CheckedValues;
            }
        }
        [Description("获取选中项的文本表示形式，用【,】隔开。")]
        [Category("CklCheckedListBox")]
        [DefaultValue(null)]
        public string CheckedText
        {
            get 
            {                
                return _calListBox.CheckedText;
            }
        }
        [Description("获取选中项的值，用【,】隔开。")]
        [Category("CklCheckedListBox")]
        [DefaultValue(null)]
        public string CheckedValue
        {
            get
            { 
                return _calListBox.CheckedValue;
            }
        }
        /// <summary>
        /// Hidden from the property grid and never serialized. It returns the list box's own
        /// collection object.
        /// </summary>
        [Browsable(false)]
        [Category("CheckedListBox")]
        [Description("该控件中选中索引的集合。")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckedListBox.CheckedIndexCollection CheckedIndices
        {
            get { return _calListBox.CheckedIndices; }
        }
        [Browsable(false)]
        [Description("该控件中选中项的集合。")]
        [Category("CheckedListBox")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckedListBox.CheckedItemCollection CheckedItems
        {
            get { return _calListBox.CheckedItems; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示当选定项时是否应切换复选框。
        /// </summary>
        [Category("CheckedListBox")]
        [Description("获取或设置一个值，该值指示当选定项时是否应切换复选框。")]
        [DefaultValue(true)]
        public bool CheckOnClick
        {
            // This only changes how the list box reacts to a click. The combo itself does not read
            // it.
            get { return _calListBox.CheckOnClick; }
            set { _calListBox.CheckOnClick = value; }
        }
        /// <summary>
        /// 获取或设置全部项目的选中状态。
        /// </summary>
        [Description("获取或设置全部项目的选中状态。")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(CheckState), "Unchecked")]
        public CheckState CheckedState
        {
            // ValidateData reads this value: Unchecked together with MustInput fails validation.
            get { return _calListBox.CheckedState; }
            set { _calListBox.CheckedState = value; }
        }

        /// <summary>
        /// 获取或设置控件的数据源。
        /// </summary>
        [Category("ListControl")]
        [AttributeProvider(typeof(IListSource))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("获取或设置控件的数据源。")]
        public override object DataSource
        {
            // Binding goes only to the list box. This override never touches the base ComboBox
            // binding, so bound rows appear only in the pop-up.
            get { return _calListBox.DataSource; }
            set
            {
                _calListBox.DataSource = value;
            }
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
            // DisplayMember and ValueMember are forwarded the same way, so they describe the list
            // box's rows.
            get { return _calListBox.DisplayMember; }
            set { _calListBox.DisplayMember = value; }
        }
        /// <summary>
        /// 获取或设置一个属性，该属性将用作控件中的项的实际值。
        /// </summary>
        [Category("ListControl")]
        [Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [Description("获取或设置一个属性，该属性将用作控件中的项的实际值。")]
        public string ValueMember
        {
            get { return _calListBox.ValueMember; }
            set { _calListBox.ValueMember = value; }
        }
        /// <summary>
        /// 获取该控件中项的集合。
        /// </summary>
        [Description("获取该控件中项的集合。")]
        [Category("ListControl")]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        [MergableProperty(false)]
        public CheckedListBox.ObjectCollection Items
        {
            // Returns the list box's collection, so items added here, including through the
            // designer editor, appear in the pop-up and are checked there.
            get { return _calListBox.Items; }
        }
        /// <summary>
        /// 获取或设置该控件是否需要输入。
        /// </summary>
        public override bool MustInput
        {
            get { return base.MustInput; }
            set 
            {
                base.MustInput = value;  
            }
        }
        #endregion
        /// <summary>
        /// 设置检查时显示的默认文本。
        /// </summary>
        protected override void SetDefaultOnCheck()
        {
            
        }
        /// <summary>
        /// 检查输入的文本是否正确。
        /// </summary>
        /// <returns></returns>
        public override bool ValidateData()
        {
            // Fails only when input is required and the list box reports Unchecked overall; an
            // Indeterminate state passes. On failure the error is set with the control's item name
            // and false is returned. On success any earlier error is cleared.
            if (MustInput && CheckedState == CheckState.Unchecked)
            {
                SetError(true, ControlErrorCode.DKC_0001, CDItemName);
                return false;
            }
            this.ClearError();
            return true;
        }
        /// <summary>
        /// 清除选中。
        /// </summary>
        public override void ClearValue()
        {
            // Clearing is left entirely to the list box.
            _calListBox.ClearValue();
        }

        /// <summary>
        /// 处理在当前控件中等待的 Windows 消息。
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
        #region 事件处理函数
        /// <summary>
        /// Runs on each check change. It shows the checked items' text, then validates again.
        /// Example: in a required box, unchecking the last checked item sets the error at once, and
        /// checking any item clears it.
        /// </summary>
        private void CalListBox_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.SetText(_calListBox.CheckedText);
            this.ValidateData();
        }
        #endregion
        #region 公有方法
        /// <summary>
        /// 获取集合项
        /// </summary>
        /// <param name="item">集合项。</param>
        /// <returns>项的值。</returns>
        public virtual object GetItemValue(object item)
        {
            // Reading an item's value is left to the list box and its ValueMember.
            return _calListBox.GetItemValue(item);
        }
        /// <summary>
        /// 获取选中项的文本值。
        /// </summary>
        /// <returns></returns>
        public virtual List<string> GetCheckedItemTexts()
        {
            return _calListBox.GetCheckedItemTexts();
        }
        /// <summary>
        /// 获取选中项的值。
        /// </summary>
        /// <returns></returns>
        public virtual List<object> GetCheckedItemValues()
        {
            return _calListBox.GetCheckedItemValues();
        }
        /// <summary>
        /// 获取选中项的值。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual List<T> GetCheckedItemValues<T>()
        {
            // The generic overload leaves the conversion of each value to T to the list box.
            return _calListBox.GetCheckedItemValues<T>();
        }
        /// <summary>
        /// 设置全部项的选中状态。
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetAllItemsChecked(bool value)
        {
            // Both overloads apply to every item through the list box. One takes a plain checked
            // flag, the other a CheckState.
            _calListBox.SetAllItemsChecked(value);
        }
        /// <summary>
        /// 设置全部项的选中状态。
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetAllItemsChecked(CheckState value)
        {
            _calListBox.SetAllItemsChecked(value);
        }
        /// <summary>
        /// 获取全部项的选中状态。
        /// </summary>
        /// <returns></returns>
        public virtual CheckState GetItemsCheckState()
        {
            // Reports one CheckState for all items together, as computed by the list box.
            return _calListBox.GetItemsCheckState();
        }
        /// <summary>
        /// 设置项的选中状态。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="items"></param>
        public virtual void SetItemCheckedByItem(bool value,params object[] items)
        {
            // SetItemCheckedByItem takes item objects, and SetItemCheckedByValue takes item
            // values. The list box does the matching.
            _calListBox.SetItemCheckedByItem(value, items);
        }
        /// <summary>
        /// 设置项的选中状态。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="itemValues"></param>
        public virtual void SetItemCheckedByValue(bool value, params object[] itemValues)
        {
            _calListBox.SetItemCheckedByValue(value, itemValues);
        }
        /// <summary>
        /// 设置项的选中状态。
        /// </summary>
        /// <param name="value">要设置的选中状态。</param>
        /// <param name="indexs">项的indexs。</param>
        public void SetItemChecked(bool value, params int[] indexs)
        {
            // A null array is ignored. Otherwise each index is applied in turn. Example:
            // SetItemChecked(true, 0, 2) checks items 0 and 2 through two separate list box calls.
            if (indexs == null) return;
            foreach (int index in indexs)
            {
                _calListBox.SetItemChecked(index, value);
            }
        }
        /// <summary>
        /// 设置项的选中状态。
        /// </summary>
        /// <param name="index">项的值。</param>
        /// <param name="value">要设置的选中状态。</param>
        public void SetItemChecked(int index, bool value)
        {
            // Same as one pass of the loop above, with the arguments in the list box's own order.
            _calListBox.SetItemChecked(index,value);
        }
        /// <summary>
        /// 设置项的选中状态。
        /// </summary>
        /// <param name="index">项的值。</param>
        /// <param name="value">要设置的选中状态。</param>
        public void SetItemCheckState(int index, CheckState value)
        {
            // Lets a single item take Indeterminate, which the bool overloads cannot express.
            _calListBox.SetItemCheckState(index, value);
        }
        #endregion
    }
}
