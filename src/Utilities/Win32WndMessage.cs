/*
 * Windows message numbers for window procedures and SendMessage, under two names: Win32WndMessage,
 * and Const.Win, whose fields copy a subset of it.
 */
namespace Brisalin.Utilities
{
    /// <summary>
    /// Windows 消息编号
    /// </summary>
    public static class Win32WndMessage
    {
        public const int WM_PAINT = 0x000F;
        public const int WM_NCPAINT = 0x0085;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_CHAR = 0x0102;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int WM_MOUSEWHEEL = 0x020A;
        public const int WM_CUT = 0x0300;
        public const int WM_COPY = 0x0301;
        public const int WM_PASTE = 0x0302;
        public const int WM_CTLCOLOREDIT = 0x0133;
        /// <summary>
        /// An edit control message that makes an edit box read-only or writable.
        /// </summary>
        public const int EM_SETREADONLY = 0x00CF;
    }

    public static class Const
    {
        /// <summary>
        /// Windows 消息编号（同 Win32WndMessage）
        /// </summary>
        public static class Win
        {
            /// <summary>
            /// Const.Win omits the mouse messages and EM_SETREADONLY, so those exist only on
            /// Win32WndMessage.
            /// </summary>
            public const int WM_PAINT = Win32WndMessage.WM_PAINT;
            public const int WM_NCPAINT = Win32WndMessage.WM_NCPAINT;
            public const int WM_KEYDOWN = Win32WndMessage.WM_KEYDOWN;
            public const int WM_KEYUP = Win32WndMessage.WM_KEYUP;
            public const int WM_CHAR = Win32WndMessage.WM_CHAR;
            public const int WM_CUT = Win32WndMessage.WM_CUT;
            public const int WM_COPY = Win32WndMessage.WM_COPY;
            public const int WM_PASTE = Win32WndMessage.WM_PASTE;
            public const int WM_CTLCOLOREDIT = Win32WndMessage.WM_CTLCOLOREDIT;
        }
    }
}
