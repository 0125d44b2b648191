/*
 * Provides the helpers the tests share. Show puts controls on a visible form, Send runs a message
 * through a control's WndProc, and Type, Paste and Leave build typing, clipboard and focus actions
 * on top of them. The assembly attribute below turns off parallel runs, since the tests share the
 * clipboard and show real windows.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brisalin.WinForm.Controls.Tests
{
    /// <summary>
    /// Puts controls on a shown form, as a program using the library would, and hands them the
    /// window messages a user's typing and pasting produce.
    /// </summary>
    internal static class TestHost
    {
        public const int WM_KEYDOWN = 0x0100, WM_CHAR = 0x0102, WM_PASTE = 0x0302;

        /// <summary>
        /// The table is built afresh on each call, so no test sees rows another test changed.
        /// </summary>
        public static DataTable Fruits()
        {
            var table = new DataTable();
            table.Columns.Add("CODE");
            table.Columns.Add("NAME");
            table.Rows.Add("A", "Apple");
            table.Rows.Add("B", "Banana");
            table.Rows.Add("C", "Cherry");
            return table;
        }

        public static Form Show(params Control[] controls)
        {
            var form = new Form();
            form.Controls.AddRange(controls);
            form.Show();
            // Pumping messages lets the new form create handles and finish layout and focus before
            // tests assert; the caller disposes the returned form.
            Application.DoEvents();
            return form;
        }

        public static void Send(Control control, int msg, int wParam = 0)
        {
            // WndProc is protected, so it is reached by reflection, and the control handles the
            // message at once instead of it being queued.
            var m = Message.Create(control.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { m });
            Application.DoEvents();
        }

        public static void Type(Control control, string text)
        {
            // Only WM_CHAR is sent, so KeyDown handlers never see these characters.
            control.Focus();
            foreach (char c in text)
                Send(control, WM_CHAR, c);
        }

        public static void Paste(Control control, string text)
        {
            // The control reads the pasted text back from the system clipboard when it handles
            // WM_PASTE.
            Clipboard.SetText(text);
            control.Focus();
            Send(control, WM_PASTE);
        }

        /// <summary>
        /// Moves focus away, so the control is left and validated.
        /// </summary>
        public static void Leave(Control control)
        {
            // Focuses the first other control that can take focus; if there is none, focus stays
            // and the control is never left.
            foreach (Control other in control.FindForm().Controls)
            {
                if (other != control && other.CanFocus)
                {
                    other.Focus();
                    break;
                }
            }
            Application.DoEvents();
        }
    }
}
