/*
 * A date-and-time picker that keeps the base's default "yyyy-MM-dd HH:mm:ss" pattern and shows
 * up-down arrows by default instead of a drop-down calendar. The explicit IDateTimeRange members
 * forward the range limits and events to the inherited DateTimePicker members.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 年月日时分秒
    /// </summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    public class DtpDateTime : DateTimeBase, IDateTimeRange
    {
        #region 构造函数
        public DtpDateTime()
        {
            // With ShowUpDown on, DateTimePickerBase.WndProc attaches to the arrows, so a click on
            // them can fill a blank control.
            this.ShowUpDown = true;
        }
        #endregion

        #region 重写的属性

        /// <summary>
        /// 控件是否显示上下计数箭头
        /// </summary>
        [DefaultValue(true)]
        public new bool ShowUpDown
        {
            // Hides DateTimeBase's property to declare true as the designer default, matching the
            // constructor, without the Hidden and Never attributes that DateTimeBase sets.
            get { return base.ShowUpDown; }
            set { base.ShowUpDown = value; }
        }
        #endregion

        #region 接口IDateTimeOptions成员


        DateTime IDateTimeRange.MinDate
        {
            get { return this.MinDate; }
            set { this.MinDate = value; }
        }

        DateTime IDateTimeRange.MaxDate
        {
            get { return this.MaxDate; }
            set { this.MaxDate = value; }
        }

        event EventHandler IDateTimeRange.ValueChanged
        {
            add { this.ValueChanged += value; }
            remove { this.ValueChanged -= value; }
        }

        event EventHandler IDateTimeRange.Validated
        {
            add { this.Validated += value; }
            remove { this.Validated -= value; }
        }
        #endregion

    }
}
