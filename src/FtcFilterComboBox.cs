/*
 * Turns a combo box into a filtered picker: keystrokes in the combo's child window open a pop-up
 * filter list and are sent to that list's filter text box. Confirming the pop-up copies the chosen
 * item or value back into the combo, or, when AllowCustomerInput is on, the typed filter text. The
 * pop-up list mirrors the combo's data. A bound DataTable is copied into it whenever the data
 * source or AutoNullData changes, and unbound items are copied again each time the pop-up opens.
 * DisplayMember, ValueMember, MustInput and CanClearSelect are forwarded as they change. The
 * native drop-down stays usable, and closing the pop-up always clears its filter text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Data;
using static Brisalin.Utilities.Win32WndMessage;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 讨滤ComboBox框类。
    /// </summary>
    [ToolboxBitmap(typeof(ComboBox))]
    public class FtcFilterComboBox : PopupComboBox
    {
        /// <summary>
        /// When true, Back and Delete go to OnComBoxKeyDown, and filter text that matches no item
        /// is accepted as the combo text when the pop-up is confirmed.
        /// </summary>
        private bool _allowCustomerInput;

        /// <summary>
        /// The filter list hosted in the pop-up. In this class its DataSource is only ever set to
        /// null or to a copy of the combo's table.
        /// </summary>
        private FtlFilterListBox _ftlListBox = new FtlFilterListBox();
        /// <summary>
        /// 初始化 FtcFilterComboBox 类的新实例。
        /// </summary>
        public FtcFilterComboBox():base()
        {
            // The list box's own border and alerts are off; required-input state reaches it
            // through the MustInput override instead.
            this.FormattingEnabled = false;
            _ftlListBox.ShowMustInputAlert = false;
            _ftlListBox.InputErrorAlert = InputErrorAlert.None;
            _ftlListBox.ShowBorderColor = false;
            _ftlListBox.BorderStyle = BorderStyle.None;
            // Clears the filter on every close of the pop-up, however it was closed.
            this.PopupDropDown.Closed +=
                new ToolStripDropDownClosedEventHandler(PopupDropDown_Closed);
            this.DropDownControl = _ftlListBox;
            // Native mode restores the ordinary ComboBox list, so clicks open that list. The
            // filter pop-up opens on a double-click or when typing starts a filter.
            this.ShowComboBoxDropDown = true;
        }
        #region 自定义属性
        /// <summary>
        /// 获取或设置是否允许手动输入。
        /// </summary>
        [DefaultValue(false)]
        public bool AllowCustomerInput
        {
            get { return _allowCustomerInput; }
            set { _allowCustomerInput = value; }
        }
        /// <summary>
        /// 获取或设置控件的数据源。
        /// </summary>
        [AttributeProvider(typeof(IListSource))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("ListControl")]
        [Description("获取或设置控件的数据源。")]
        public new DataTable DataSource
        {
            // Any source that is not a DataTable reads back as null here. The copy paths below
            // then treat the combo as unbound.
            get { return base.DataSource as DataTable; }
            set
            {
                base.DataSource = value;
            }
        }
        /// <summary>
        /// 获取或设置该控件是否需要输入。
        /// </summary>
        public override bool MustInput
        {
            get { return base.MustInput; }
            set
            {
                // Sets the same flag on both the list box and the combo; the getter reads only the
                // base.
                _ftlListBox.MustInput = value;
                base.MustInput = value;
            }
        }
        /// <summary>
        /// 获取或设置控件的有值时，值为空时，值是否为DBNull。
        /// </summary>
        public override bool AutoNullData
        {
            get { return base.AutoNullData; }
            set 
            {
                // After the base setter runs, the list box is bound to a fresh copy, so it sees
                // the table as it stands then. With no table, nothing is copied.
                base.AutoNullData = value;
                if (this.DataSource != null)
                {
                    _ftlListBox.DataSource = this.DataSource.Copy();
                }
            }
        }
        /// <summary>
        /// 【讨滤过列表样式】获取或设置清空列表时，是否可清空SelectIndex索引。
        /// </summary>
        public override bool CanClearSelect
        {
            get { return base.CanClearSelect; }
            set
            {
                // Kept the same on both, so clearing the pop-up list and clearing the combo follow
                // one rule.
                base.CanClearSelect = value;
                _ftlListBox.CanClearSelect = value;
            }
        }
        #endregion
        #region 重写事件
        /// <summary>
        /// 处理控件的数据源属性更改的事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            // Runs after the base has handled the change. A null source unbinds the list box;
            // otherwise it gets a DataTable copy of structure and rows. Whatever the list box does
            // to its table leaves the combo's table untouched. Later row edits in the combo's
            // table reach the list box only when a new copy is made, for example through
            // ResetDropDownItems.
            base.OnDataSourceChanged(e);
            if (this.DataSource == null)
            {
                _ftlListBox.DataSource = null;
            }
            else
            {
                _ftlListBox.DataSource = this.DataSource.Copy();
            }
        }
        /// <summary>
        /// 处理控件的 DisplayMember 属性更改的事件。
        /// </summary>
        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            base.OnDisplayMemberChanged(e);
            // Forwarded after the base has applied the change, so the list box reads the same
            // member name as the combo.
            _ftlListBox.DisplayMember = this.DisplayMember;
        }
        /// <summary>
        /// 处理控件的 ValueMember 属性更改的事件。
        /// </summary>
        protected override void OnValueMemberChanged(EventArgs e)
        {
            base.OnValueMemberChanged(e);
            _ftlListBox.ValueMember = this.ValueMember;
        }
        /// <summary>
        /// 当 Text 属性值更改时发生。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }
        /// <summary>
        /// 当控件具有焦点并且用户按下一个键时发生。
        /// </summary>
        /// <param name="e">包含事件数据的 System.Windows.Forms.KeyEventArgs。</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With custom input allowed, Back and Delete go to OnComBoxKeyDown and skip
            // base.OnKeyDown. Every other key, and every key when custom input is off, takes the
            // normal path.
            if (_allowCustomerInput)
            {
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                {
                    base.OnComBoxKeyDown(e);
                    return;
                }
            }
            base.OnKeyDown(e);
        }
        /// <summary>
        /// 在控件具有焦点时按下键，发生 KeyPress 事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }
        /// <summary>
        /// 在控件被双击时显示的内容。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDoubleClick(EventArgs e)
        {
            // The base double-click runs first, then the filter pop-up opens. ShowDropDown does
            // nothing if the combo is read-only or the pop-up is already open.
            base.OnDoubleClick(e);
            this.ShowDropDown();
        }
        /// <summary>
        /// FilterComboBox子控件LookupListControl的本地窗口消息处理。
        /// </summary>
        /// <param name="child"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public override bool ChildWndProc(ChildNativeWindow child, ref Message m)
        {
            // Only acts when the combo is not read-only. Because && binds tighter than ||, the
            // test accepts every WM_CHAR, and WM_KEYDOWN only for the Delete key.
            int keyData = m.WParam.ToInt32();
            if (!this.ReadOnly && (m.Msg == WM_CHAR || m.Msg == WM_KEYDOWN && keyData == (int)Keys.Delete))
            {
                char key = (char)keyData;
                // Delete comes as WM_KEYDOWN. A typed period comes as WM_CHAR with the same code 46.
                bool isDelete = m.Msg == WM_KEYDOWN;
                //排除控制字符,但包括BACKSPACE,DELETE。
                if (!char.IsControl(key) || key == (char)Keys.Back || isDelete)
                {
                    string filterText = _ftlListBox.FilterText;
                    string inputText=null;
                    // inputText is the text to insert. It is null for Back and for the Delete key,
                    // so they only remove text. Otherwise it is the character itself, including a
                    // period typed as WM_CHAR.
                    switch (key)
                    {
                        case (char)Keys.Back:
                            break;
                        case (char)Keys.Delete:
                            if (!isDelete) inputText = key.ToString();
                            break;
                        default:
                            inputText = key.ToString();
                            break;
                    }
                    // With no filter yet, the edit is worked out on the combo's own text and the
                    // result becomes the first filter text. Example: text "abc" with the caret at
                    // 2 and nothing selected. Back gives selStart 1 and selLen 1, so the text
                    // becomes "ac". Typing "x" instead inserts at 2, giving "abxc" with the caret
                    // at 3.
                    if(string.IsNullOrEmpty(filterText))
                    {
                        string text = this.Text;
                        int selStart=this.SelectionStart;
                        int selLen=this.SelectionLength;
                        if (key == (char)Keys.Back) // evaluates to true for both backspace and ctrl-h
                        {
                            if (selLen == 0 && selStart > 0)
                            {
                                selStart--;
                                selLen = 1;
                            }
                        }
                        else if (isDelete && selLen == 0 && selStart < text.Length)
                        {
                            // Delete with nothing selected removes the character after the caret,
                            // unless the caret is already at the end.
                            selLen = 1;
                        }

                        // A selection is removed before anything is inserted, so typing replaces
                        // selected text.
                        if (selLen > 0)
                        {
                            // Remove any selected text
                            text = text.Remove(selStart, selLen);

                            if (key == (char)Keys.Back || isDelete)
                            {
                                // If the result after BACKSPACE or DEL is empty text, pass it through
                                // to normal processing in order to keep the comobo box empty.
                                if (text == string.Empty)
                                {
                                    // Leaving through the base here also means no pop-up opens.
                                    return base.ChildWndProc(child,ref m);
                                }
                            }
                        }

                        // Now add what the user typed at the selection point
                        if (inputText != null)
                        {
                            text = text.Insert(selStart, inputText);
                            selStart++;
                        }

                        // Show the drop down or select appropriate item depending on the state of
                        // the drop down
                        this.ShowDropDown();
                        
                        // ShowDropDown resets FilterText when it opens the pop-up, so the new text
                        // is written only after it.
                        _ftlListBox.FilterTextBox.Text = text;
                        // Places the caret at the computed position with nothing selected, for
                        // example 1 after Back in the "abc" example.
                        _ftlListBox.FilterTextBox.Select(selStart, 0);
                    }
                    else
                    {
                        // Back and Delete with nothing selected take the character before or after
                        // the caret, as they do in the filter box itself.
                        TxtTextBox filterBox = _ftlListBox.FilterTextBox;
                        // Example: filter "ab" with the caret at 2. Back selects index 1 with
                        // length 1, and the null inputText then replaces that selection, removing
                        // "b". Delete at caret 0 selects index 0 instead. Typed characters replace
                        // whatever is selected.
                        if (inputText == null && filterBox.SelectionLength == 0 && (isDelete || filterBox.SelectionStart > 0))
                        {
                            filterBox.Select(filterBox.SelectionStart - (isDelete ? 0 : 1), 1);
                        }
                        filterBox.SelectedText = inputText;
                    }
                    // A handled keystroke returns true here and is not passed to the base handler.
                    // All other messages fall through below.
                    return true;
                }
            }
            return base.ChildWndProc(child, ref m);
        }
        /// <summary>
        /// 处理在当前控件中等待的 Windows 消息。
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
        /// <summary>
        /// 进行数据验证。
        /// </summary>
        /// <returns></returns>
        public override bool ValidateData()
        {
            return base.ValidateData();
        }
        /// <summary>
        /// 设置检查时显示的默认文本。
        /// </summary>
        protected override void SetDefaultOnCheck()
        {
            
        }
        /// <summary>
        /// 判断选中Item的 SelectionEditType属性，执行ReadOnly后设置是否只读。
        /// </summary>
        protected override void SetEditReadOnly()
        {
            // Editability follows ReadOnly alone, whatever item is selected.
            this.SetEditReadOnly(this.ReadOnly);
        }
        #endregion
        #region 事件处理函数
        /// <summary>
        /// Because of this, the next opening, by double-click or typing, starts unfiltered.
        /// </summary>
        private void PopupDropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _ftlListBox.FilterText = null;
        }
        #endregion
        #region 重写PopupComboBox方法
        /// <summary>
        /// 重写下拉控件的OK事件处理函数。
        /// </summary>
        protected override void PopupSelectedOK()
        {
            // Unbound case: the list box's selected item is assigned. If the combo's items do not
            // contain it, SelectedIndex stays -1, and with custom input the typed filter text is
            // shown instead.
            if (DataSource == null)
            {
                this.SelectedItem = _ftlListBox.SelectedItem;
                if (this.SelectedIndex == -1 && _allowCustomerInput)
                {
                    this.SetText(_ftlListBox.FilterText);
                }
            }
            else if (_ftlListBox.SelectedValue == null)
            {
                // Bound, with nothing chosen in the list: custom input keeps the typed text as the
                // combo text.
                if (_allowCustomerInput)
                {
                    this.SetText(_ftlListBox.FilterText);
                }
                else
                {
                    // A required combo that has items falls back to the first item when none is
                    // selected, and keeps an existing selection. Any other case clears the
                    // selection. Example: MustInput true, 3 rows, SelectedIndex -1 gives 0.
                    // MustInput false gives -1 even if a row was selected.
                    if (MustInput && this.Items.Count > 0)
                    {
                        if (this.SelectedIndex < 0)
                        {
                            this.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        this.SelectedIndex = -1;
                    }
                }
            }
            else
            {
                // Bound, with a match: the value is copied, so the combo selects its own row with
                // that value.
                this.SelectedValue = _ftlListBox.SelectedValue;
            }
        }
        #endregion
        #region 公有方法
        /// <summary>
        /// 显示下拉文本控件。
        /// </summary>
        public override void ShowDropDown()
        {
            // Returning early while the pop-up is open keeps the current filter and selection from
            // being reset during filtering.
            if (this.ReadOnly || this.PopupDropDown.IsOpen)
            {
                return;
            }
            // Cleared first so the list opens with no filter applied.
            _ftlListBox.FilterText = null;
            // Unbound items are copied again on each opening, so items added since the last one
            // are there and the index below stays in range.
            if (DataSource == null)
            {
                //将Item项全部显示。
                _ftlListBox.Items.Clear();
                foreach (object item in this.Items)
                {
                    _ftlListBox.Items.Add(item);
                }
            }
            // Syncs the pop-up selection with the combo's, so -1 leaves nothing selected there.
            _ftlListBox.SelectedIndex = this.SelectedIndex;
            base.ShowDropDown();
        }
        /// <summary>
        /// 关闭下拉控件。
        /// </summary>
        public override void CloseDropDown()
        {
            base.CloseDropDown();
        }
        /// <summary>
        /// 重置下拉控件的Item项。
        /// </summary>
        public virtual void ResetDropDownItems()
        {
            // For use after the combo's items or table rows change. Unbound items are copied again
            // one by one, and a bound table is copied again whole.
            if (DataSource == null)
            {
                _ftlListBox.Items.Clear();
                //将Item项全部显示。
                foreach (object item in Items)
                {
                    _ftlListBox.Items.Add(item);
                }
            }
            else
            {
                _ftlListBox.DataSource = this.DataSource.Copy();
            }
        }
        #endregion
    }
}
