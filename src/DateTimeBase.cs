/*
 * Narrows DateTimePickerBase for the concrete pickers. CustomFormat and Format stay usable from
 * code but are hidden from the designer, the property grid and serialization, so subclasses such
 * as DtpDate and DtpMonth set their pattern in their constructors. ShowUpDown maps straight to the
 * native DateTimePicker setting.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 日期时间控件
    /// </summary>
    public abstract class DateTimeBase : DateTimePickerBase
    {
        #region 控件的属性

        /// <summary>
        /// 日期格式(该属性为子类访问父类访问的控件本身存在的属性进行特殊处理)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string CustomFormat
        {
            get { return base.CustomFormat; }
            // Goes through DateTimePickerBase's setter, which always stores the pattern but pushes
            // it to the native control only while a date is shown.
            set { base.CustomFormat = value; }
        }

        /// <summary>
        /// 文本框中的日期格式（该属性为子类访问父类访问的控件本身存在的属性进行特殊处理）
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DateTimePickerFormat Format
        {
            get { return base.Format; }
            set { base.Format = value; }
        }

        /// <summary>
        /// 控件是否显示上下箭页图标
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(false)]
        public virtual new bool ShowUpDown
        {
            get { return base.ShowUpDown; }
            set { base.ShowUpDown = value; }
        }

        #endregion

        #region 编辑器方法

        /// <summary>
        /// 设置自定义的日期格式
        /// </summary>
        /// <param name="format"></param>
        protected virtual void SetFormat(string format)
        {
            // Sets the pattern before switching Format to Custom. Both go through
            // DateTimePickerBase's null-aware setters, so a blank control stays blank until it
            // gets a value.
            base.CustomFormat = format;
            base.Format = DateTimePickerFormat.Custom;
        }

        #endregion
    }
}
