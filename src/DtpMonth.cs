/*
 * A year-and-month picker using the "yyyy-MM" pattern with up-down arrows. Its Value override pins
 * every read and written date to day 1 of its month. The explicit IDateRange members forward the
 * range limits and events to the inherited DateTimePicker members.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 年月期控件
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class DtpMonth : DateTimeBase, IDateRange
    {
        #region 构造函数
        public DtpMonth()
        {
            // DateText then uses "yyyyMM".
            this.CustomFormat = "yyyy-MM";
            this.ShowUpDown = true;
        }
        #endregion

        #region 重写的属性

        /// <summary>
        /// 设置或获取当前控件显示的值
        /// </summary>
        public override DateTime? Value
        {
            get
            {
                DateTime? dt = base.Value;
                // Day 17 of a month reads back as day 1 of the same month. The time is dropped
                // too, since only year, month and day are passed to the constructor.
                return dt == null ? null : new DateTime(dt.Value.Year, dt.Value.Month,1) as DateTime?;
            }
            set
            {
                base.Value = value == null ? null : new DateTime(value.Value.Year, value.Value.Month, 1) as DateTime?;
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
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }
        #endregion

    }
}
