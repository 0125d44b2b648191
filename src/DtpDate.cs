/*
 * A date-only picker. The constructor sets the "yyyy-MM-dd" pattern, and the Value override strips
 * the time on both read and write before deferring to the null-aware base. The explicit IDateRange
 * members forward the range limits and the ValueChanged and Validated events to the inherited
 * DateTimePicker members.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 年月日期控件
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class DtpDate : DateTimeBase, IDateRange
    {
        #region 构造函数
        public DtpDate()
        {
            // Passes through DateTimeBase into DateTimePickerBase, so DateText then uses
            // "yyyyMMdd".
            this.CustomFormat = "yyyy-MM-dd";
        }
        #endregion

        #region 重写的属性

        /// <summary>
        /// 设置或获取当前控件显示的值
        /// </summary>
        /// <remarks>控件只显示不包含时间的有效日期。</remarks>
        public override DateTime? Value
        {
            get
            {
                DateTime? date = base.Value;
                // Null passes through; a value at 18:30 on some day reads back as midnight of that
                // day.
                return date == null ? null : date.Value.Date as DateTime?;
            }
            set
            {
                base.Value = value == null ? null : value.Value.Date as DateTime?;
            }
        }
        #endregion

        #region 接口ITBRange成员

        DateTime IDateRange.MinDate
        {
            get { return this.MinDate; }
            set { this.MinDate = value; }
        }

        DateTime IDateRange.MaxDate
        {
            get { return this.MaxDate; }
            set { this.MaxDate = value; }
        }

        event EventHandler IDateRange.ValueChanged
        {
            add { this.ValueChanged += value; }
            remove { this.ValueChanged -= value; }
        }

        event EventHandler IDateRange.Validated
        {
            add { Validated += value; }
            remove { this.Validated -= value; }
        }
        #endregion

    }
}
