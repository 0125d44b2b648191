/*
 * A minute-precision variant of DtpDateTime. It shows "yyyy-MM-dd HH:mm" and drops seconds and
 * milliseconds from Value on read and write.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 年月日时分，不包合秒
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class DtpDateTimeM : DtpDateTime
    {
        #region 构造函数
        public DtpDateTimeM()
        {
            // DateText then uses "yyyyMMddHHmm".
            this.CustomFormat = "yyyy-MM-dd HH:mm";
        }
        #endregion

        #region 重写的属性

        public override DateTime? Value
        {
            get
            {
                DateTime? dt = base.Value;
                // Rebuilt from year down to minute, so 14:37:52.5 becomes 14:37:00; null stays
                // null.
                return dt == null ? null : new DateTime(dt.Value.Year, dt.Value.Month, dt.Value.Day, dt.Value.Hour, dt.Value.Minute, 0) as DateTime?;
            }
            set
            {
                base.Value = value == null ?
                    null : new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, 0) as DateTime?;
            }
        }
        #endregion

    }
}
