/*
 * Subclasses a native child window and passes each of its messages to an owner first. If the owner
 * returns true, the message counts as handled; otherwise default window processing runs. Code lets
 * one owner tell its child windows apart.
 */
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 创建Winform内嵌控件的子窗体，消息处理(颜色，边框，移动，滚动等)
    /// </summary>
    public class ChildNativeWindow : NativeWindow
    {
        private IChildNativeWindow _owner;
        public string Code { get; private set; }

        /// <summary>
        /// 创建Winform内嵌控件的子窗体
        /// </summary>
        internal ChildNativeWindow(IChildNativeWindow owner, string code)
        {
            _owner = owner;
            this.Code = code;
        }
        protected override void WndProc(ref Message m)
        {
            if (_owner != null && _owner.ChildWndProc(this, ref m))
                return;
            base.WndProc(ref m);
        }
    }
}
