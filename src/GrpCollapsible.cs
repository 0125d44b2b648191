/*
 * Group box that folds down to its caption band when the caption is clicked, and moves the
 * controls below it by the height difference. Collapse stores the expanded height and the shift
 * distance, and Expand reuses both. Either step can be vetoed through GroupBoxCollapsing, and each
 * linked control through GroupBoxCollapseLinking. Text keeps the caption without the mark, and
 * SetText rebuilds the shown text from it, the state and the marks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    #region GrpCollapsible / 可伸缩的GroupBox
    /// <summary>
    /// 可伸缩的GroupBox
    /// </summary>
    [ToolboxBitmap(typeof(GroupBox))]
    public class GrpCollapsible : GrpGroupBox
    {
        #region Fields / 字段

        private Boolean _allowCollapse = true;
        private Boolean _collapsed = false;
        private String _collapseMark = "▲";
        private String _expandingMark = "▼";
        private String _text = String.Empty;
        /// <summary>
        /// Height before the last collapse; Expand restores it.
        /// </summary>
        private Int32 _expandinglHeight = 0;
        /// <summary>
        /// FontHeight + 3, computed at the time of collapsing; OnSizeChanged keeps the box at this
        /// height while it is collapsed.
        /// </summary>
        private Int32 _collapsedHeight = 0;
        private int _adjustHeight = 0;
        /// <summary>
        /// Stops OnSizeChanged from reacting to its own height change.
        /// </summary>
        private Boolean _isSizeSetting = false;

        #endregion

        #region Properties / 属性

        /// <summary>
        /// 获取或设置控件是否允许折叠。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置控件是否允许折叠。")]
        [DefaultValue(true)]
        public Boolean AllowCollapse
        {
            get { return this._allowCollapse; }
            set
            {
                if (this._allowCollapse == value) return;
                this._allowCollapse = value;
                this.SetText();
            }
        }

        /// <summary>
        /// 获取或设置控件折叠时标志。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置控件折叠时标志。")]
        [DefaultValue("▲")]
        public String CollapseMark
        {
            get { return this._collapseMark; }
            set
            {
                if (this._collapseMark != value)
                {
                    this._collapseMark = value;
                    this.SetText();
                }
            }
        }

        /// <summary>
        /// 获取或设置控件展开时标志。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置控件展开时标志。")]
        [DefaultValue("▼")]
        public String ExpandingMark
        {
            get { return this._expandingMark; }
            set
            {
                if (this._expandingMark != value)
                {
                    this._expandingMark = value;
                    this.SetText();
                }
            }
        }

        /// <summary>
        /// 获取或设置控件折叠状态。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置控件折叠状态。")]
        [DefaultValue(false)]
        public Boolean Collapsed
        {
            get { return this._collapsed; }
            set
            {
                if (this._collapsed == value) return;
                if(value)
                {
                    this.Collapse();
                }
                else
                {
                    this.Expand();
                }
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示控件在折叠/展开时，其他控件是否连动。
        /// </summary>
        [Category("CustomerEx")]
        [Description("获取或设置一个值，该值指示控件在折叠/展开时，其他控件是否连动。")]
        [DefaultValue(true)]
        public Boolean CollapseLinked
        {
            get;
            set;
        }

        /// <summary>
        /// <para>与此控件关联的文本。</para>
        /// <para>- D 表示设置/获取此属性时将触发重绘事件。</para>
        /// <para>- 启用跨线程安全访问。</para>
        /// <para>- 触发 TextChanged 事件。</para>
        /// </summary>
        public new String Text
        {
            // Returns the caption without the mark; base.Text holds the displayed form.
            get { return this._text; }
            set
            {
                if (this._text != value)
                {
                    this._text = value;
                    this.SetText();
                }
            }
        }

        /// <summary>
        /// 当 Collapsed 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当 Collapsed 属性的值更改时发生。")]
        public event GroupBoxCollapsingEventHandler GroupBoxCollapsing
        {
            add { this.Events.AddHandler(GrpCollapsible.EventGroupBoxCollapsing, value); }
            remove { this.Events.RemoveHandler(GrpCollapsible.EventGroupBoxCollapsing, value); }
        }
        private static readonly Object EventGroupBoxCollapsing = new Object();

        /// <summary>
        /// 当 Collapsed 属性的值更改时发生。
        /// </summary>
        [Category("CustomerEx")]
        [Description("当 Collapsed 属性的值更改时发生。")]
        public event GroupBoxCollapseLinkingEventHandler GroupBoxCollapseLinking
        {
            add { this.Events.AddHandler(GrpCollapsible.EventGroupBoxCollapseLinking, value); }
            remove { this.Events.RemoveHandler(GrpCollapsible.EventGroupBoxCollapseLinking, value); }
        }
        private static readonly Object EventGroupBoxCollapseLinking = new Object();
        #endregion
        #region Methods / 方法

        public GrpCollapsible() : base()
        {
            // Set here because an auto-property does not take its value from DefaultValue.
            this.CollapseLinked = true;
        }

        /// <summary>
        /// 引发 Control.SizeChanged 事件。
        /// </summary>
        /// <param name="e">一个 EventArgs 包含事件数据。</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // While collapsed, any outside resize is snapped back to the collapsed height. In that
            // case, and during the snap, base.OnSizeChanged is skipped and SizeChanged is not
            // raised.
            if (this._isSizeSetting)
            {
            }
            else if (this._collapsed &&  this.Height != this._collapsedHeight)
            {
                this._isSizeSetting = true;
                this.Height = this._collapsedHeight;
                this._isSizeSetting = false;
            }
            else
                base.OnSizeChanged(e);
        }

        /// <summary>
        /// 引发 Control.MouseClick 事件。
        /// </summary>
        /// <param name="e">一个 MouseEventArgs 包含事件数据。</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (this._allowCollapse && e.Button == MouseButtons.Left)
            {
                // The hit area is the caption band inside 3 px side margins; for example, with
                // FontHeight 12 and Width 200, a click at (10, 5) toggles the box and one at (10,
                // 20) does not.
                if (0 < e.Y && e.Y < this.FontHeight && 3 < e.X && e.X < this.Width - 3)
                {
                    this.Collapsed = !this._collapsed;
                }
            }
        }

        /// <summary>
        /// 折叠控件。
        /// </summary>
        public void Collapse()
        {
            if (!this._allowCollapse || this._collapsed) return;
            // Height cannot be folded while docked left, right or fill, so those docks are
            // ignored.
            if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right || this.Dock == DockStyle.Fill)
            {
                return;
            }
            GroupBoxCollapsingEventArgs collapsing = new GroupBoxCollapsingEventArgs(true);
            this.OnGroupBoxCollapsing(collapsing);
            if (collapsing.Cancel)
            {
                return;
            }

            this._collapsed = true;
            this.SetText();
            //与此Control位于统一高度的后续控件将被折叠连动往上平移。

            Int32 buttomLine = this.Bottom;
            this._expandinglHeight = this.Height;
            // For example, a FontHeight of 12 gives a collapsed height of 15.
            this._collapsedHeight = this.FontHeight + 3;
            this.Height = this._collapsedHeight;
            // Shift distance for following controls. For example, 200 expanded and 15 collapsed
            // moves them up 185 pixels. Expand reuses this value, so it is kept even when nothing
            // is moved here.
            _adjustHeight = this._expandinglHeight - this._collapsedHeight;
            if (!this.CollapseLinked)
            {
                return;
            }
            if (this.Parent == null)
            {
                return;
            }
            // Affects only visible siblings whose top is at or below the old bottom edge and that
            // overlap horizontally; the group box itself is skipped because its top lies above its
            // bottom.
            foreach (Control c in this.Parent.Controls)
            {
                if (!c.Visible || c.Top < buttomLine) continue;
                if (c.Right < this.Left || c.Left > this.Right) continue;
                GroupBoxCollapseLinkingEventArgs collapseLinking = new GroupBoxCollapseLinkingEventArgs(c, true);
                this.OnGroupBoxCollapseLinking(collapseLinking);
                if (collapseLinking.Cancel)
                {
                    continue;
                }
                // Only Top-anchored controls move; one also anchored to the Bottom grows by the
                // same amount, so its bottom edge stays put.
                if (c.Anchor.HasFlag(AnchorStyles.Top))
                {
                    c.Top -= _adjustHeight;
                    if (c.Anchor.HasFlag(AnchorStyles.Bottom))
                    {
                        c.Height += _adjustHeight;
                    }
                }
            }
        }

        /// <summary>
        /// 展开控件。
        /// </summary>
        public void Expand()
        {
            if (!this._allowCollapse || !this._collapsed) return;
            if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right || this.Dock == DockStyle.Fill)
            {
                return;
            }
            GroupBoxCollapsingEventArgs collapsing = new GroupBoxCollapsingEventArgs(false);
            this.OnGroupBoxCollapsing(collapsing);
            if (collapsing.Cancel)
            {
                return;
            }

            this._collapsed = false;
            this.SetText();
            //与此Control位于统一高度的后续控件将被展开连动往下平移。

            Int32 buttomLine = this.Bottom;
            this.Height = this._expandinglHeight;
            if (!this.CollapseLinked)
            {
                return;
            }
            if (this.Parent == null)
            {
                return;
            }
            foreach (Control c in this.Parent.Controls)
            {
                if (!c.Visible || c.Top < buttomLine) continue;
                if (c.Right < this.Left || c.Left > this.Right) continue;
                GroupBoxCollapseLinkingEventArgs collapseLinking = new GroupBoxCollapseLinkingEventArgs(c, false);
                this.OnGroupBoxCollapseLinking(collapseLinking);
                if (collapseLinking.Cancel)
                {
                    continue;
                }
                if (c.Anchor.HasFlag(AnchorStyles.Top))
                {
                    // Reverses Collapse: the height shrinks first and then the control moves down
                    // by the same stored shift.
                    if (c.Anchor.HasFlag(AnchorStyles.Bottom))
                    {
                        c.Height -= _adjustHeight;
                    }
                    c.Top += _adjustHeight;
                }
            }
        }

        /// <summary>
        /// 引发 GroupBoxCollapsing 事件。
        /// </summary>
        /// <param name="e">一个 EventArgs 包含事件数据。</param>
        protected virtual void OnGroupBoxCollapsing(GroupBoxCollapsingEventArgs e)
        {
            GroupBoxCollapsingEventHandler handlers = (GroupBoxCollapsingEventHandler)this.Events[GrpCollapsible.EventGroupBoxCollapsing];
            if (handlers != null)
            {
                handlers(this, e);
            }
        }

        /// <summary>
        /// 引发 GroupBoxCollapseLinking 事件。
        /// </summary>
        /// <param name="e">一个 EventArgs 包含事件数据。</param>
        protected virtual void OnGroupBoxCollapseLinking(GroupBoxCollapseLinkingEventArgs e)
        {
            GroupBoxCollapseLinkingEventHandler handlers = (GroupBoxCollapseLinkingEventHandler)this.Events[GrpCollapsible.EventGroupBoxCollapseLinking];
            if (handlers != null)
            {
                handlers(this, e);
            }
        }

        /// <summary>
        /// 设置文本的显示。
        /// </summary>
        private void SetText()
        {
            if (this._allowCollapse)
            {
                if (this._collapsed)
                {
                    // For example, a caption of "Filter" shows as "Filter ▲" when collapsed and
                    // "Filter ▼" when expanded.
                    base.Text = this._text + " " + this._collapseMark;
                }
                else
                {
                    base.Text = this._text + " " + this._expandingMark;
                }
            }
            else
            {
                base.Text = this._text;
            }
        }
        #endregion

    }
    #endregion
}
