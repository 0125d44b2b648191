/*
 * Chooses and paints a one-pixel border colour for custom controls. GetBorderColor turns a
 * control's validation state, input flags and its focus and hover state into a colour or null.
 * WmBorderPaint draws that colour as a rectangle on the window's device context while a message is
 * handled. Pens come from a static per-colour cache shared by every caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brisalin.Utilities;
using System.Collections.Generic;

namespace Brisalin.WinForm.Controls
{
    internal static class BorderColorPaint
    {
        /// <summary>
        /// Filled lazily by GetCachedPen with one Pen per distinct colour, which is reused on later
        /// paints.
        /// </summary>
        private static Dictionary<Color, Pen> _cachedPens = new Dictionary<Color, Pen>();

        /// <summary>
        /// 边框颜色（有些控件可能是颜色为：无）
        /// </summary>
        public static void WmBorderPaint(Color? borderColor, int width, int height, ref Message m)
        {
            // A null colour means no border is drawn and no device context is acquired.
            if (borderColor.HasValue)
            {
                IntPtr hDC = WindowsAPI.GetWindowDC(m.HWnd);
                if (hDC == IntPtr.Zero)
                    return;

                using (Graphics g = Graphics.FromHdc(hDC))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // Width - 1 and height - 1 keep the outline inside the window; for a 100 by 30
                    // window the rectangle covers pixels 0 to 99 across and 0 to 29 down.
                    g.DrawRectangle(GetCachedPen(borderColor.Value), 0, 0, width - 1, height - 1);
                }
                WindowsAPI.ReleaseDC(m.HWnd, hDC);
            }
        }

        public static Color? GetBorderColor(IDataVerifiable dv, bool entered, bool mouseOver)
        {
            // The priority is the error colour first, then must-input, then focus, then hover, and
            // otherwise null. An error shows only when alerts are on, an error exists and its code
            // is not DKC_0001. In Validated mode the error is also held back while the control is
            // entered.
            if (dv.InputErrorAlert != InputErrorAlert.None && dv.HasError && dv.ErrorCode != ControlErrorCode.DKC_0001)
            {
                if (dv.InputErrorAlert == InputErrorAlert.Always || (dv.InputErrorAlert == InputErrorAlert.Validated && !entered))
                {
                    return Constant.BORDERCOLOR_ERROR;
                }
            }
            // Returned whenever both flags are set; the control's current value is not looked at
            // here.
            if (dv.MustInput && dv.ShowMustInputAlert)
            {
                return Constant.BORDERCOLOR_MUSTINPUT_EMPT;
            }
            if (dv.ShowBorderColor)
            {
                if (entered)
                    return Constant.BORDERCOLOR_ENTER;
                if (mouseOver)
                    return Constant.BORDERCOLOR_MOUSEOVER;
            }
            return null;
        }

        private static Pen GetCachedPen(Color color)
        {
            if (_cachedPens.ContainsKey(color))
            {
                return _cachedPens[color];
            }
            else
            {
                Pen pen = new Pen(color);
                _cachedPens.Add(color, pen);
                return pen;
            }
        }
    }
}
