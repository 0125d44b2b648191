using System.ComponentModel;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// GroupBox.Collapsing 事件使用的类。
    /// </summary>
    public class GroupBoxCollapsingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Whether the group box is collapsing rather than expanding; handlers may set Cancel to
        /// stop the change.
        /// </summary>
        private bool _collapsing;

        public GroupBoxCollapsingEventArgs(bool collapsing) : base()
        { 
            _collapsing = collapsing; 
        }

        public GroupBoxCollapsingEventArgs(bool collapsing, bool cancel) : base(cancel)
        { 
            _collapsing = collapsing; 
        }

        /// <summary>
        /// Gets the current value of the Collapsing property.
        /// </summary>
        public bool Collapsing
        {
            get { return _collapsing; }
            // The setter is internal so only this library can change the direction after the event
            // is raised.
            internal set { _collapsing = value; }
        }
    }

    /// <summary>
    /// GroupBox.LinkingCollapse 事件使用的类。
    /// </summary>
    public class GroupBoxCollapseLinkingEventArgs : GroupBoxCollapsingEventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GroupBoxCollapseLinkingEventArgs(Control linked, bool collapsing)
            : base(collapsing) 
        {
            _linked = linked;
        }

        /// <summary>
        /// Linked names the control collapsed together with the source group box, so handlers can
        /// tell which link triggered the event.
        /// </summary>
        public GroupBoxCollapseLinkingEventArgs(Control linked, bool collapsing, bool cancel)
            : base(collapsing, cancel)
        {
            _linked = linked;
        }
        /// <summary>
        /// 已联动折叠的 DTPGroupBox
        /// </summary>
        private Control _linked;
        /// <summary>
        /// Gets the linked control.
        /// </summary>
        public Control Linked
        {
            get { return _linked; }
            // Internal setter: outside handlers can read the linked control but not replace it.
            internal set { _linked = value; }
        }
    }
}
