/*
 * Platform-invoke declarations for user32 window and device-context calls, plus MessageBeep with a
 * parameterless overload.
 */
using System;
using System.Runtime.InteropServices;

namespace Brisalin.Utilities
{
    public enum BeepType : uint
    {
        OK = 0x00000000,
        /// <summary>
        /// 0xFFFFFFFF asks MessageBeep for the simple beep, and 0 asks for the default sound.
        /// </summary>
        Standard = 0xFFFFFFFF
    }

    /// <summary>
    /// user32 的 API（非 Windows 下由 stubs/user32.c 代替）
    /// </summary>
    public static class WindowsAPI
    {
        public static readonly HandleRef NullHandleRef = new HandleRef(null, IntPtr.Zero);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// The W entry point with CharSet.Unicode passes the strings as UTF-16.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindWindowExW")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool MessageBeep(BeepType type);

        /// <summary>
        /// Plays the simple beep and returns whether the call succeeded.
        /// </summary>
        public static bool MessageBeep()
        {
            return MessageBeep(BeepType.Standard);
        }
    }
}
