/*
 * Combines a yes box and a no box into one user control whose joint tick state is read and written
 * as a single FlagCheckBoxChecked value. AdjustSize lays the two boxes side by side. It runs
 * whenever the control or either box changes size and, while AutoSize is on, sizes the control to
 * fit them. MustInput is enforced by its own setter, by the fallback case of the FlagBoxChecked
 * setter and by both CheckedChanged handlers, which together keep at least one box ticked.
 * BeginAsync and EndAsync are a pair: the first disables the control and the second restores its
 * enabled state and focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 独立状态标识的复选框控件.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.CheckBox))]
    public class ChkFlagCheckBox : UserControl, IDKControl, IMustInput, IAsyncControl
    {
        /// <summary>
        /// When true, the two boxes may never both be unticked at once.
        /// </summary>
        private bool _mustInput;
        /// <summary>
        /// Enabled state and focus data recorded by BeginAsync and read back by EndAsync, so the
        /// two calls must come in that order.
        /// </summary>
        private bool _asyncBeginStatus;
        private bool _asyncBeginFocused;
        private Control _activeControl;

        public ChkFlagCheckBox()
        {
            InitializeComponent();

            // The fixed-size styles and base.AutoSize = false match the default true of _autoSize,
            // so AdjustSize does the sizing rather than the base AutoSize logic.
            this.SetStyle(ControlStyles.FixedHeight, true);
            this.SetStyle(ControlStyles.FixedWidth, true);
            base.AutoSize = false;
            base.BackColor = Color.Transparent;
        }

        /// <summary>
        /// This flag replaces base.AutoSize, which stays false. The setter switches the fixed-size
        /// styles along with it and re-lays out at once.
        /// </summary>
        private bool _autoSize = true;
        /// <summary>
        /// 控件的大小是否会根据内容自动调节(总为内容大小,控件大小无效).
        /// </summary>
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get
            {
                return _autoSize;
            }
            set
            {
                if (_autoSize != value)
                {
                    _autoSize = value;

                    if (_autoSize)
                    {
                        this.SetStyle(ControlStyles.FixedHeight, true);
                        this.SetStyle(ControlStyles.FixedWidth, true);
                    }
                    else
                    {
                        this.SetStyle(ControlStyles.FixedHeight, false);
                        this.SetStyle(ControlStyles.FixedWidth, false);
                    }

                    this.AdjustSize();
                }
            }
        }
        
        /// <summary>
        /// 背景色(默认为透明色).
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.AdjustSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            this.AdjustSize();
        }

        private Size _fixedSize = Size.Empty;
        /// <summary>
        /// With the designer sizes of 36x16 for each box, chkNo moves to x=36 and an auto-sized
        /// control becomes 72x16. The height comes from chkNo alone, so a taller chkYes is not
        /// taken into account.
        /// </summary>
        private void AdjustSize()
        {
            chkYes.Location = new Point(0, 0);
            chkNo.Location = new Point(chkYes.Right, 0);

            // The boxes are repositioned even when AutoSize is off; only the control's own size is
            // then left to the caller.
            if (!_autoSize)
            {
                return;
            }
            _fixedSize = new Size(chkNo.Right, chkNo.Bottom);
            // Setting Size here re-enters OnResize and OnSizeChanged, but the second pass computes
            // the same size, so no further change event follows.
            this.Size = _fixedSize;
        }

        #region IMustInput 成员

        /// <summary>
        /// 获取或设置控件是否必须选中项目.
        /// </summary>
        [Category("IMustInput")]
        [DefaultValue(false)]
        [Description("获取或设置控件是否必须选中项目。")]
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
                    _mustInput = value;

                    // Turning MustInput on while nothing is ticked ticks both boxes so the rule
                    // holds at once; turning it off leaves the ticks as they are.
                    if (value && this.FlagBoxChecked == FlagCheckBoxChecked.None)
                    {
                        this.FlagBoxChecked = FlagCheckBoxChecked.All;
                    }
                }
            }
        }

        [Category("CustomerEx")]
        [DefaultValue(typeof(FlagCheckBoxChecked), "None")]
        [Description("获取或设置标识CheckBox选中状态。")]
        public FlagCheckBoxChecked FlagBoxChecked
        {
            get
            {
                // Starts at -1, adds 1 for No and 2 for Yes, so none gives -1, No only 0, Yes only
                // 1 and both 2; the cast depends on the enum's underlying values matching these.
                int back = -1;
                if (chkNo.Checked) back++;
                if (chkYes.Checked) back += 2;

                return (FlagCheckBoxChecked)back;
            }
            set
            {
                switch (value)
                {
                    case FlagCheckBoxChecked.All:
                        chkYes.Checked = true;
                        chkNo.Checked = true;
                        break;
                    // Yes is ticked before No is cleared, so under MustInput the CheckedChanged
                    // guard never sees both boxes empty.
                    case FlagCheckBoxChecked.Yes:
                        chkYes.Checked = true;
                        chkNo.Checked = false;
                        break;
                    case FlagCheckBoxChecked.No:
                        // No is ticked first, so with MustInput the boxes are never both empty.
                        chkNo.Checked = true;
                        chkYes.Checked = false;
                        break;
                    // Reached for None and for any undefined value. Under MustInput both boxes are
                    // ticked instead of cleared.
                    default:
                        if (_mustInput)
                        {
                            chkYes.Checked = true;
                            chkNo.Checked = true;
                        }
                        else
                        {
                            // With MustInput off the handlers do nothing, so clearing the boxes
                            // one after the other is allowed.
                            chkYes.Checked = false;
                            chkNo.Checked = false;
                        }
                        break;
                }
            }
        }

        [Category("CustomerEx")]
        [DefaultValue("是")]
        [Description("获取或设置 Yes CheckBox 的文本。")]
        public string TextYes
        {
            get
            {
                return chkYes.Text;
            }
            set
            {
                chkYes.Text = value;
            }
        }

        [Category("CustomerEx")]
        [DefaultValue("否")]
        [Description("获取或设置 No CheckBox 的文本。")]
        public string TextNo
        {
            get
            {
                return chkNo.Text;
            }
            set
            {
                chkNo.Text = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid and not serialized by the designer; the setter only stores
        /// the value.
        /// </summary>
        private bool _showMustInputAlert = true;
        /// <summary>
        /// 获取或设置控件是否显示必输项目提醒.
        /// </summary>
        [Category("IMustInput")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(true)]
        [Description("获取或设置控件是否显示必须输入项目提示。")]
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
                }
            }
        }

        #endregion

        /// <summary>
        /// When either box changes size, for example after its text changes, the layout runs again
        /// so the other box moves and the control resizes.
        /// </summary>
        private void chkYes_SizeChanged(object sender, EventArgs e)
        {
            this.AdjustSize();
        }

        private void chkNo_SizeChanged(object sender, EventArgs e)
        {
            this.AdjustSize();
        }

        /// <summary>
        /// If Yes is unticked while No is already empty, Yes is ticked again, so the last ticked
        /// box cannot be cleared. Re-ticking raises this handler once more, but Yes is then ticked
        /// and nothing further happens.
        /// </summary>
        private void chkYes_CheckedChanged(object sender, EventArgs e)
        {
            if (_mustInput && !chkYes.Checked && !chkNo.Checked)
            {
                chkYes.Checked = true;
            }
        }

        /// <summary>
        /// The same guard for No; each handler restores its own box, not the other one.
        /// </summary>
        private void chkNo_CheckedChanged(object sender, EventArgs e)
        {
            if (_mustInput && !chkYes.Checked && !chkNo.Checked)
            {
                chkNo.Checked = true;
            }
        }

        #region IDKControl 成员

        /// <summary>
        /// 清空值.
        /// </summary>
        public virtual void ClearValue()
        {
            // With MustInput on, this leaves both boxes ticked, not empty.
            this.FlagBoxChecked = FlagCheckBoxChecked.None;
        }

        #endregion

        #region IAsyncControl 成员

        /// <summary>
        /// 开启异步通讯.
        /// </summary>
        /// <param name="doFocus">是否执行焦点切换 true-如果ActiveControl不为Null,则记住ActiveControl,结束时将焦点转回,并设置doFocus为false. false将不会改变焦点的状态.</param>
        public virtual void BeginAsync(ref bool doFocus)
        {
            //记住ActiveControl,结束时恢复焦点并清空.
            _asyncBeginFocused = false;
            // Focus is remembered only if the caller asked for it and some child currently holds
            // it. Clearing the ref argument tells the caller that focus has been handled.
            if (doFocus && this.ActiveControl != null)
            {
                _asyncBeginFocused = true;
                _activeControl = this.ActiveControl;
                doFocus = false;
            }

            // The earlier Enabled value is kept, so a control that was already disabled stays
            // disabled after EndAsync.
            _asyncBeginStatus = this.Enabled;
            this.Enabled = false;
        }

        /// <summary>
        /// 结束异步通讯.
        /// </summary>
        public virtual void EndAsync()
        {
            // Enabled is restored before focus so the remembered child can take focus again.
            // Without a prior BeginAsync the saved value is the default false, and the control is
            // left disabled.
            this.Enabled = _asyncBeginStatus;

            if (_asyncBeginFocused)
            {
                this.ActiveControl = _activeControl;
                // The reference is dropped once focus is restored; _asyncBeginFocused is reset
                // only by the next BeginAsync.
                _activeControl = null;
            }
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing)
        {
            // Only the designer container is disposed here; the two boxes are child controls and
            // are disposed through base.Dispose.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.chkYes = new Brisalin.WinForm.Controls.ChkCheckBox();
            this.chkNo = new Brisalin.WinForm.Controls.ChkCheckBox();
            this.SuspendLayout();
            // 
            // chkYes
            // 
            this.chkYes.Location = new System.Drawing.Point(0, 0);
            this.chkYes.Name = "chkYes";
            this.chkYes.Size = new System.Drawing.Size(36, 16);
            this.chkYes.TabIndex = 0;
            this.chkYes.Text = "是";
            this.chkYes.UseVisualStyleBackColor = false;
            this.chkYes.CheckedChanged += new System.EventHandler(this.chkYes_CheckedChanged);
            this.chkYes.SizeChanged += new System.EventHandler(this.chkYes_SizeChanged);
            // 
            // chkNo
            // 
            this.chkNo.Location = new System.Drawing.Point(36, 0);
            this.chkNo.Name = "chkNo";
            this.chkNo.Size = new System.Drawing.Size(36, 16);
            this.chkNo.TabIndex = 1;
            this.chkNo.Text = "否";
            this.chkNo.UseVisualStyleBackColor = false;
            this.chkNo.CheckedChanged += new System.EventHandler(this.chkNo_CheckedChanged);
            this.chkNo.SizeChanged += new System.EventHandler(this.chkNo_SizeChanged);
            // 
            // ChkFlagCheckBox
            // 
            this.Controls.Add(this.chkNo);
            this.Controls.Add(this.chkYes);
            this.Name = "ChkFlagCheckBox";
            this.Size = new System.Drawing.Size(72, 16);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        // 是, 否.
        private ChkCheckBox chkYes;
        /// <summary>
        /// Both boxes are created in InitializeComponent, where their CheckedChanged and
        /// SizeChanged events are wired to the handlers above.
        /// </summary>
        private ChkCheckBox chkNo;

        #endregion
    }
}
