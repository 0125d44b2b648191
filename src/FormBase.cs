/*
 * Base form that runs a fixed load, save and close workflow, and can run one long call off the UI
 * thread while its grids and async-aware controls are disabled. OnLoad runs InitForm on the first
 * load and LoadForm on every load, then restores saved grid layouts. OnClosing checks Dirty, may
 * prompt and save through SetData, and OnClosed saves the grid layouts again. SetData chains
 * CheckInputData, SetDataToOther and the success messages, then closes with _isSaving set so that
 * OnClosing skips its dirty prompt. While DoAsync runs, _canClose is false, so every close attempt
 * is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brisalin.WinForm.Utilities;
using System.Threading;
using System.Data;
using Brisalin.IBOSS.PRD.Basics.BaseControls;
using Brisalin.IBOSS.PRD.Basics.Library;
using System.ComponentModel;
using System.Drawing;
using Brisalin.WinForm.Controls.Properties;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// Derived forms override the protected virtual hooks further down; the base versions do
    /// nothing or return fixed defaults. ShowMessageOnDirtyClose defaults to Yes, so a form without
    /// an override that is dirty at close saves without asking.
    /// </summary>
    public class FormBase : Form, IDKForm
    {
        #region Events / 事件

        /// <summary>
        /// 当异步处理开始时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当异步处理开始时发生。")]
        public event CancelEventHandler AsyncBegin
        {
            add { this.Events.AddHandler(FormBase.EventAsyncBegin, value); }
            remove { this.Events.RemoveHandler(FormBase.EventAsyncBegin, value); }
        }
        /// <summary>
        /// Key object for the Events list, compared by identity only; no data is stored in it.
        /// </summary>
        private static readonly Object EventAsyncBegin = new Object();

        /// <summary>
        /// 引发 AsyncBegin 事件。
        /// </summary>
        /// <param name="e">一个 CancelEventArgs 包含事件数据。</param>
        protected virtual void OnAsyncBegin(CancelEventArgs e)
        {
            // The value is null when nobody has subscribed. A handler that sets e.Cancel stops
            // DoAsync before any flag changes, and then AsyncEnd is not raised.
            CancelEventHandler handlers = (CancelEventHandler)this.Events[FormBase.EventAsyncBegin];
            if (handlers != null)
            {
                handlers(this, e);
            }
        }

        /// <summary>
        /// 当异步处理结束时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当异步处理开始时发生。")]
        public event AsyncEndEventHandler AsyncEnd
        {
            add { this.Events.AddHandler(FormBase.EventAsyncEnd, value); }
            remove { this.Events.RemoveHandler(FormBase.EventAsyncEnd, value); }
        }
        private static readonly Object EventAsyncEnd = new Object();

        /// <summary>
        /// 引发 AsyncEnd 事件。
        /// </summary>
        /// <param name="e">一个 AsyncEndEventArgs 包含事件数据。</param>
        protected virtual void OnAsyncEnd(AsyncEndEventArgs e)
        {
            // DoAsync reads AsyncResult back after this call and returns it, so what handlers
            // leave there decides DoAsync's return value.
            AsyncEndEventHandler handlers = (AsyncEndEventHandler)this.Events[FormBase.EventAsyncEnd];
            if (handlers != null)
            {
                handlers(this, e);
            }
        }
        #endregion

        #region Fields / 字段
        /// <summary>
        /// Zero-width text box that is not a tab stop and acts as a focus sink. SetData moves focus
        /// here before validating, and BeginAsyncControls moves it here so that focus does not stay
        /// on a control being disabled.
        /// </summary>
        private System.Windows.Forms.TextBox txtFoucs;
        protected PnlPanel pnlBack;
        protected SsrAsyncStatusStrip ssrAsyncStatusStrip;
        /// <summary>
        /// False only while DoAsync is running; during that time OnClosing cancels every close.
        /// </summary>
        private Boolean _canClose = true;
        /// <summary>
        /// True only while OnClosing runs its dirty-save path. SetData reads it so that it neither
        /// closes again nor keeps an Add form open.
        /// </summary>
        private Boolean _isClosing = false;
        /// <summary>
        /// True only around SetData's own Close call, so OnClosing treats that close as a completed
        /// save.
        /// </summary>
        private Boolean _isSaving = false;
        /// <summary>
        /// Set by CancelAsync and polled by DoAsync's wait loop; DoAsync clears it at the start of
        /// each run.
        /// </summary>
        private Boolean _cancelAsync = false;
        /// <summary>
        /// Guards DoAsync against re-entry, which can happen because DoEvents pumps UI input during
        /// the wait.
        /// </summary>
        private Boolean _doAsync = false;
        private Boolean _isDirty = false;
        private Boolean _showStatusStrip = true;
        private FormType _formType = FormType.Select;
        /// <summary>
        /// Last WindowState that was not Minimized; ActivateForm restores to it.
        /// </summary>
        private FormWindowState _formWindowState = FormWindowState.Normal;
        private String _formCode = null;
        /// <summary>
        /// Passed by ref into each IAsyncControl.BeginAsync. The first control that reports holding
        /// focus clears it, and later controls then skip claiming focus.
        /// </summary>
        private Boolean _doFocus = true;
        /// <summary>
        /// Counts OnLoad calls so that InitForm runs only when the count reaches 1.
        /// </summary>
        private Int32 _loadCount = 0;
        private Boolean _closeOnEsc = true;
        /// <summary>
        /// DataGridView that had focus when it was disabled for async work; EndAsyncControls
        /// refocuses it and clears this field.
        /// </summary>
        private Control _fouced = null;
        #endregion

        #region Properties / 属性

        /// <summary>
        /// 获取或设置页面编号。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public String FormCode
        {
            get { return this._formCode; }
            set { this._formCode = value; }
        }

        /// <summary>
        /// 获取一个值，该值指示是否正在异步处理。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Category("CustomerEx")]
        [Description("获取一个值，该值指示是否正在异步处理。")]
        [DefaultValue(false)]        
        public Boolean AsyncDoing
        {
            get { return this._doAsync; }
        }

        /// <summary>
        /// 获取一个值，该值指示异步处理是否被取消。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Category("CustomerEx")]
        [Description("获取一个值，该值指示异步处理是否被取消。")]
        [DefaultValue(false)]        
        public Boolean AsyncCanecled
        {
            get { return this._cancelAsync; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示窗体中数据是否被修改过。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示窗体中数据是否被修改过。")]
        [DefaultValue(false)]
        public Boolean Dirty
        {
            // True if the flag is set or the CheckDirty override reports a change. Setting false
            // clears only the flag, so CheckDirty can still make this true.
            get { return this._isDirty || this.CheckDirty(); }
            set { this._isDirty = value; }
        }

        /// <summary>
        /// 获取或设置窗体类型。
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示窗体中数据是否被修改过。")]
        [DefaultValue(FormType.Select)]
        public FormType FormType
        {
            get { return this._formType; }
            set { this._formType = value; }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示是否显示状态条。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示是否显示状态条。")]
        [DefaultValue(true)]
        public virtual Boolean ShowStatusStrip
        {
            get { return this._showStatusStrip; }
            set 
            {
                // The strip is removed from Controls, not only hidden, so a hidden strip takes no
                // layout space.
                if (this._showStatusStrip != value)
                {
                    this._showStatusStrip = value;
                    if (this._showStatusStrip)
                    {
                        this.Controls.Add(this.ssrAsyncStatusStrip);
                    }
                    else
                    {
                        this.Controls.Remove(this.ssrAsyncStatusStrip);
                    }
                    this.ssrAsyncStatusStrip.Visible = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置窗体的边框。
        /// </summary>
        public virtual FormBorderStyle FormBorderStyle
        {
            get { return base.FormBorderStyle; }
            // Keeps the status strip's sizing grip in step with the border style.
            set { base.FormBorderStyle = value; this.SetStatusSizingGrip(); }
        }

        /// <summary>
        /// 获取或设置窗体的起始位置。
        /// </summary>
        [Localizable(true)]
        [DefaultValue(FormStartPosition.CenterScreen)]
        public virtual FormStartPosition StartPosition
        {
            get { return base.StartPosition; }
            set { base.StartPosition = value; }
        }

        /// <summary>
        /// Only applies when the form has no CancelButton; see OnKeyDown.
        /// </summary>
        public Boolean CloseOnEsc
        {
            get { return this._closeOnEsc; }
            set { this._closeOnEsc = value; }
        }

        #endregion

        #region Methods / 方法

        protected FormBase() : this(null)
        {
        }

        protected FormBase(String formCode)
            : base()
        {
            this.InitializeComponent();
            // KeyPreview lets OnKeyDown see Escape even while a child control has focus.
            this.KeyPreview = true;
            this._formCode = formCode;

            // Applies the default _showStatusStrip, which is true, to the strip that
            // InitializeComponent already added.
            if (this._showStatusStrip)
            {
                this.Controls.Add(this.ssrAsyncStatusStrip);
            }
            else
            {
                this.Controls.Remove(this.ssrAsyncStatusStrip);
            }
            this.ssrAsyncStatusStrip.Visible = this._showStatusStrip;
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Form.KeyDown 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.Windows.Forms.KeyEventArgs。</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // When a CancelButton is set, the form itself handles Escape through that button, so
            // this path only covers forms without one.
            if (this.CancelButton == null && e.KeyData == Keys.Escape && this._closeOnEsc)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Control.SizeChanged 事件。
        /// </summary>
        /// <param name="e">一个 System.EventArgs，它包含事件数据。</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Remembering only non-minimized states lets ActivateForm bring a minimized form back
            // to Normal or Maximized.
            if (this.WindowState != FormWindowState.Minimized)
            {
                this._formWindowState = this.WindowState;
            }
            this.SetStatusSizingGrip();
        }

        /// <summary>
        /// 引发 System.Windows.Forms.Form.Closed 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs。</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Removes this form from FormFactory before the grid layouts are saved.
            FormFactory.RemoveForm(this);

            // Layouts are stored under Name + grid Name; for example, form "FrmOrder" with grid
            // "dgvLines" uses "FrmOrderdgvLines". Any exception is swallowed, so a failed save
            // does not disturb closing.
            try
            {
                // GetControls matches the exact type, so grids of a class derived from
                // C_DataGridView are not saved or restored.
                List<Control> controls = this.GetControls(this, typeof(C_DataGridView));
                foreach (C_DataGridView control in controls)
                {
                    if (control.IsSaveDataGridViewSetting)
                    {
                        GridSettingManager.SaveGridSetting(control, this.Name + control.Name);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 引发窗体关闭事件。
        /// </summary>
        /// <param name="e">包含事件数据的System.ComponentModel.CancelEventArgs。</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // A close attempted during DoAsync is cancelled outright, with no prompt.
            if (!this._canClose)
            {
                e.Cancel = true;
                return;
            }
            else if (this._isSaving)
            {
                // Close called by SetData: the data was just saved, so the dirty check is skipped
                // and the result is OK.
                this.DialogResult = DialogResult.OK;
                base.OnClosing(e);
                return;
            }

            // Tells SetData, if it is called below, that the form is already closing.
            this._isClosing = true;
            try
            {
                if (this.Dirty)
                {
                    // Yes saves through SetData and stays open if saving fails; No discards the
                    // changes; any other result, for example Cancel, keeps the form open.
                    DialogResult result = this.ShowMessageOnDirtyClose();
                    if (result == DialogResult.Yes)
                    {
                        Boolean bOK = this.SetData();
                        if (bOK) 
                        {
                            this._isDirty = false;
                            this.DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else if (result != DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // A form closed without an explicit result reports Cancel, so callers of
                // ShowDialog see OK only after a save.
                if (this.DialogResult == DialogResult.None)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                base.OnClosing(e);
            }
            finally
            {
                // Runs on the early returns as well, so the flag never stays set after OnClosing.
                this._isClosing = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Clears any result left over from an earlier showing of the same form.
            this.DialogResult = DialogResult.None;
            this._loadCount++;
            if (this._loadCount == 1)
            {
                this.InitForm();
            }
            if (!this.DesignMode)
            {
                // If LoadForm fails, the form closes at once and the Load event and grid restore
                // are skipped. _isDirty is cleared first so that OnClosing does not prompt, unless
                // CheckDirty still reports a change.
                if (!this.LoadForm())
                {
                    this._isDirty = false;
                    this.Close();
                    return;
                }
            }
            base.OnLoad(e);
            // Cleared after Load handlers have filled the controls, so that filling them does not
            // count as an edit.
            this._isDirty = false;

            try
            {
                List<Control> controls = this.GetControls(this, typeof(C_DataGridView));
                foreach (C_DataGridView control in controls)
                {
                    if (control.IsSaveDataGridViewSetting)
                    {
                        // Uses the same Name + grid Name key that OnClosed saves under.
                        GridSettingManager.InitializeGridSetting(control, this.Name + control.Name);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Depth-first, parent-before-children search of topControl's descendants. A null type
        /// matches every control, a null topControl searches the whole form, and a type matches
        /// only on exact equality.
        /// </summary>
        private List<Control> GetControls(Control topControl, Type type)
        {
            if (topControl == null)
            {
                return this.GetControls(this, type);
            }
            List<Control> listControl = new List<Control>();

            foreach (Control control in topControl.Controls)
            {
                if (type == null || type.Equals(control.GetType()))
                {
                    listControl.Add(control);
                }
                listControl.AddRange(this.GetControls(control, type));
            }
            return listControl;
        }

        /// <summary>
        /// Returns false and puts focus back on the previously active control when CheckInputData
        /// or SetDataToOther fails. For Add or Copy, a true ShowMessageOnAddSucceed keeps the form
        /// open and cleared for the next entry, while false falls through to closing. Other
        /// non-Select types show the set-succeeded message and close, and Select closes without a
        /// message.
        /// </summary>
        public virtual Boolean SetData()
        {
            Control control = this.ActiveControl;
            // Moving focus away first makes the active control lose focus before the input is
            // checked.
            this.txtFoucs.Focus();
            Boolean result = false;
            result = this.CheckInputData();
            if (!result)
            {
                control.Focus();
                return result;
            }
            result = this.SetDataToOther();
            if (!result) 
            {
                control.Focus();
                return result; 
            }
            // OnClosing is already closing the form, so the method only reports and returns here,
            // without calling Close.
            if (this._isClosing)
            {
                if (this._formType != FormType.Select)
                {
                    this.ShowMessageOnSetSucceed();
                }
                control.Focus();
                return result;
            }
            if (this._formType == FormType.Add || this._formType == FormType.Copy)
            {
                if (this.ShowMessageOnAddSucceed())
                {
                    this.RefreshData();
                    this._isDirty = false;
                    control.Focus();
                    return result;
                }
            }
            else if (this._formType != FormType.Select)
            {
                this.ShowMessageOnSetSucceed();
            }
            // The flag is reset afterwards so that later user closes go through the dirty check
            // again.
            this._isSaving = true;
            this.Close();
            this._isSaving = false;
            return result;
        }

        public virtual void RefreshData()
        {
            this.ClearConditions();
            this.ClearQueryResults();
            this.ssrAsyncStatusStrip.ClearCommTimes();
            // Moves focus to the first tab-stop control, including nested ones, without wrapping.
            this.SelectNextControl(null, true, true, true, false);
            this._isDirty = false;
        }

        /// <summary>
        /// When the condition check fails, returns false and leaves the existing results on screen.
        /// </summary>
        public virtual Boolean QueryData()
        {
            Boolean result = false;
            result = this.CheckQueryConditions();
            if (!result) return result;
            this.ClearQueryResults();
            result = this.QueryDataFromOther();
            return result;
        }

        public virtual void ClearConditions()
        {
        }

        public virtual void ClearQueryResults()
        {
        }

        /// <summary>
        /// Returns false at once if a run is already active or AsyncBegin is vetoed. Otherwise the
        /// method runs through delegate BeginInvoke while this thread pumps messages, and close is
        /// blocked. For example, DoAsync(() =&gt; LoadRows(), out rows) gives rows, or default on
        /// cancel. An exception from the method is rethrown by EndInvoke after the finally block
        /// has run.
        /// </summary>
        public Boolean DoAsync<TResult>(Func<TResult> method, out TResult result)
        {
            result = default(TResult);

            Boolean success = false;
            if (this._doAsync) return success;
            CancelEventArgs e = new CancelEventArgs();
            this.OnAsyncBegin(e);
            if (e.Cancel) return success;

            try
            {
                this._cancelAsync = false;
                this._doAsync = true;
                this._canClose = false;
                this.StartProgress();
                IAsyncResult async = method.BeginInvoke(null, null);
                // DoEvents keeps the form painting and responsive, and the 1 ms sleep stops the
                // loop from spinning a core.
                while (!async.IsCompleted)
                {
                    if (this._cancelAsync) 
                    {
                        // On cancel, the method leaves without calling EndInvoke; result stays
                        // default and the return is false, but the finally block still raises
                        // AsyncEnd.
                        return success; 
                    }
                    Application.DoEvents();
                    Thread.Sleep(1);
                }
                result = method.EndInvoke(async);
                success = true;
            }
            finally
            {
                this._doAsync = false;
                this._canClose = true;
                this.EndProgress();
                AsyncEndEventArgs asyncEnd = new AsyncEndEventArgs(success, result);
                this.OnAsyncEnd(asyncEnd);
                // A handler can replace the outcome reported to the caller.
                success = asyncEnd.AsyncResult;
            }

            return success;
        }

        /// <summary>
        /// Has no effect when no run is active. It only ends DoAsync's wait; nothing here signals
        /// the running method.
        /// </summary>
        public void CancelAsync()
        {
            if(this._doAsync)
            {
                this._cancelAsync = true;
            }
        }

        /// <summary>
        /// Hides Form.Show so that showing a form that is already open also restores it from
        /// minimized and activates it.
        /// </summary>
        public virtual void Show(IWin32Window owner)
        {
            base.Show(owner);
            this.ActivateForm();
        }

        public virtual void Show()
        {
            base.Show();
            this.ActivateForm();
        }

        public void ActivateForm()
        {
            // For example, a form that was Maximized and then minimized comes back Maximized.
            this.Visible = true;
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = this._formWindowState;
            }
            this.Activate();
        }

        protected virtual void StartProgress()
        {
            // Reset so that the first focused IAsyncControl can claim focus for this run.
            this._doFocus = true;
            this.BeginAsyncControls(this);
            this.ssrAsyncStatusStrip.Communicate = true;
        }

        protected virtual void EndProgress()
        {
            this.ssrAsyncStatusStrip.Communicate = false;
            this.EndAsyncControls(this);
        }

        protected virtual void InitForm()
        {
        }

        /// <summary>
        /// Returning false makes OnLoad close the form.
        /// </summary>
        protected virtual Boolean LoadForm() 
        {
            return true;
        }

        /// <summary>
        /// Checked by Dirty in addition to the _isDirty flag.
        /// </summary>
        protected virtual Boolean CheckDirty()
        {
            return false;
        }

        /// <summary>
        /// Yes saves, No discards, and any other result keeps the form open.
        /// </summary>
        protected virtual DialogResult ShowMessageOnDirtyClose()
        {
            return DialogResult.Yes;
        }

        protected virtual Boolean CheckInputData()
        {
            return true;
        }

        protected virtual Boolean SetDataToOther()
        {
            return true;
        }

        protected virtual void ShowMessageOnSetSucceed()
        {
        }

        /// <summary>
        /// Returning true keeps an Add or Copy form open and cleared for another entry.
        /// </summary>
        protected virtual Boolean ShowMessageOnAddSucceed()
        {
            return true;
        }

        protected virtual Boolean CheckQueryConditions()
        {
            return true;
        }

        protected virtual Boolean QueryDataFromOther()
        {
            return true;
        }

        /// <summary>
        /// Recursion stops at IAsyncControl and DataGridView, so their children are not visited.
        /// Containers are only searched, not disabled. Leaf controls of other types, such as a
        /// plain TextBox, stay enabled.
        /// </summary>
        private void BeginAsyncControls(Control control)
        {
            if (control == null)
            {
            }
            else if (control is IAsyncControl)
            {
                (control as IAsyncControl).BeginAsync(ref this._doFocus);
                // A control that reported holding focus loses it to the focus sink, so focus does
                // not sit on a disabled control.
                if (!this._doFocus)
                {
                    this.txtFoucs.Focus();
                }
            }
            else if (control is DataGridView)
            {
                if (control.Focused)
                {
                    // Remembered so that EndAsyncControls can give focus back to this grid.
                    this._fouced = control;
                    this.txtFoucs.Focus();
                }
                control.Enabled = false;
            }
            else
            {
                if (control.Controls == null || control.Controls.Count == 0)
                {
                    return;
                }
                foreach (Control ctrl in control.Controls)
                {
                    this.BeginAsyncControls(ctrl);
                }
            }
        }

        /// <summary>
        /// Mirrors BeginAsyncControls over the same control tree; grids are re-enabled
        /// unconditionally.
        /// </summary>
        private void EndAsyncControls(Control control)
        {
            if (control == null)
            {
            }
            else if (control is IAsyncControl)
            {
                (control as IAsyncControl).EndAsync();
            }
            else if (control is DataGridView)
            {
                control.Enabled = true;
                if (this._fouced == control)
                {
                    this._fouced = null;
                    control.Focus();
                }
            }
            else
            {
                if (control.Controls == null || control.Controls.Count == 0)
                {
                    return;
                }
                foreach (Control ctrl in control.Controls)
                {
                    this.EndAsyncControls(ctrl);
                }
            }
        }

        private void SetStatusSizingGrip()
        {
            // Only resizable borders show the grip; every other style, including None, hides it.
            switch (base.FormBorderStyle)
            {
                case FormBorderStyle.Sizable:
                case FormBorderStyle.SizableToolWindow:
                    this.ssrAsyncStatusStrip.SizingGrip = true;
                    break;
                default:
                    this.ssrAsyncStatusStrip.SizingGrip = false;
                    break;
            }
        }

        #endregion
        #region 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
            this.txtFoucs = new System.Windows.Forms.TextBox();
            this.pnlBack = new PnlPanel();
            this.ssrAsyncStatusStrip = new SsrAsyncStatusStrip();
            this.SuspendLayout();
            // 
            // txtFoucs
            // 
            this.txtFoucs.Location = new System.Drawing.Point(0, 0);
            this.txtFoucs.Name = "txtFoucs";
            this.txtFoucs.Size = new System.Drawing.Size(0, 21);
            this.txtFoucs.TabIndex = 999;
            this.txtFoucs.TabStop = false;
            // 
            // pnlBack
            // 
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new Size(284, 240);
            this.pnlBack.TabIndex = 0;
            // 
            // ssrAsyncStatusStrip
            // 
            this.ssrAsyncStatusStrip.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ssrAsyncStatusStrip.Location = new Point(0, 240);
            this.ssrAsyncStatusStrip.Name = "ssrAsyncStatusStrip";
            this.ssrAsyncStatusStrip.Size = new Size(284, 22);
            this.ssrAsyncStatusStrip.TabIndex = 1;
            // 
            // FormBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = (Image)Resources.Form_Back_00;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.pnlBack);
            this.Controls.Add(this.txtFoucs);
            this.Controls.Add(this.ssrAsyncStatusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormBase";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
