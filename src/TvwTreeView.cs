/*
 * Tree view that gives expanded nodes their own image and selected image, and can be disabled and
 * restored around FormBase's async work. Each expand or collapse reapplies the images to that
 * node's subtree, and changing either index reapplies them to the whole tree. BeginAsync saves the
 * Enabled and focus state that EndAsync restores.
 */
#region (NameSpaces) / 引入命名空间
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms.Design;
#endregion

namespace Brisalin.WinForm.Controls
{
    #region DKTreeView / TreeView扩展控件
    /// <summary>
    /// TreeView扩展控件
    /// </summary>
    [ToolboxBitmap(typeof(TreeView))]
    public class TvwTreeView : TreeView, IDKControl, IAsyncControl
    {
        #region Fields / 字段
        //展开图标列表ID
        private int _expandImageIndex = -1;

        //节点展开且被选中图标列表ID
        private int _expandSelectedImageIndex = -1;

        //异步开始前Enable状态
        private Boolean _asyncBeginStatus = false;

        //异步开始前Focused状态
        private Boolean _asyncBeginFocused = false;

        #endregion // end of Fields

        #region Methods / 方法

        public TvwTreeView()
        {
        }

        /// <summary>
        /// 获取或设置节点展开时的图标列表ID。
        /// </summary>
        [DefaultValue(-1), TypeConverter(typeof(NoneExcludedImageIndexConverter))]
        public int ExpandImageIndex
        {
            get { return this._expandImageIndex; }
            // Reapplies the index to every node right away.
            set { this._expandImageIndex = value; SetImageIndex(); }
        }

        /// <summary>
        /// 获取或设置节点展开且被选中时的图标列表ID。
        /// </summary>
        [DefaultValue(-1), TypeConverter(typeof(NoneExcludedImageIndexConverter))]
        public int ExpandSelectedImageIndex
        {
            get { return this._expandSelectedImageIndex; }
            set { this._expandSelectedImageIndex = value; SetImageIndex(); }
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            // Updates the node before the AfterExpand event is raised, so handlers already see the
            // new images.
            SetImageIndex(e.Node);
            base.OnAfterExpand(e);
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            SetImageIndex(e.Node);
            base.OnAfterCollapse(e);
        }

        /// <summary>
        /// 引发 TreeView.AfterCheck 事件。
        /// </summary>
        /// <param name="e">一个 TreeViewEventArgs，包含有关事件数据的信息。</param>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
        }

        private void SetImageIndex()
        {
            // BeginUpdate suppresses repainting while the whole tree is updated.
            BeginUpdate();
            SetImageIndex(null);
            EndUpdate();
        }

        private void SetImageIndex(TreeNode node)
        {
            if (node != null)
            {
                if (node.IsExpanded)
                {
                    node.ImageIndex = this._expandImageIndex;
                    node.SelectedImageIndex = this._expandSelectedImageIndex;
                }
                else
                {
                    // -1 lets the node fall back to the tree's own ImageIndex and
                    // SelectedImageIndex.
                    node.ImageIndex = -1;
                    node.SelectedImageIndex = -1;
                }

                // Children are handled by their own IsExpanded state, so an expanded child under a
                // collapsed parent keeps the expanded image.
                foreach (TreeNode subNode in node.Nodes)
                {
                    SetImageIndex(subNode);
                }
            }
            else
            {
                foreach (TreeNode subNode in this.Nodes)
                {
                    SetImageIndex(subNode);
                }
            }
        }

        /// <summary>
        /// Claims focus only if no earlier control has, by clearing doFocus; the Enabled state is
        /// saved first so that EndAsync can restore it.
        /// </summary>
        public virtual void BeginAsync(ref Boolean doFocus)
        {
            this._asyncBeginFocused = false;
            if(doFocus && this.Focused)
            {
                this._asyncBeginFocused = true;
                doFocus = false;
            }
            this._asyncBeginStatus = this.Enabled;
            this.Enabled = false;
        }

        /// <summary>
        /// Restores the state saved by BeginAsync, and refocuses only if the tree held focus at the
        /// start.
        /// </summary>
        public virtual void EndAsync()
        {
            // A tree that was disabled before the async work stays disabled.
            this.Enabled = this._asyncBeginStatus;
            if(this._asyncBeginFocused)
            {
                this.Focus();
            }
        }

        #endregion
    }
    #endregion
}
