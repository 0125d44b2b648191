/*
 * Keeps one process-wide list of open forms, which callers add to directly and remove from through
 * RemoveForm.
 */
using System.Collections.Generic;
using Brisalin.WinForm.Controls;

namespace Brisalin.WinForm.Utilities
{
    /// <summary>
    /// 打开的窗体一览；FormBase 关闭时从中移除。
    /// </summary>
    public static class FormFactory
    {
        private static readonly List<IDKForm> _forms = new List<IDKForm>();

        /// <summary>
        /// 获取打开的窗体（使用本库的程序打开窗体时加入）。
        /// </summary>
        public static List<IDKForm> Forms
        {
            get { return _forms; }
        }

        public static void RemoveForm(IDKForm form)
        {
            // List.Remove drops only the first matching entry and does nothing when the form is
            // absent.
            _forms.Remove(form);
        }
    }
}
