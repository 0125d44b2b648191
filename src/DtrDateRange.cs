/*
 * Keeps two date controls in order and, optionally, within a maximum distance of each other.
 * Assigning BeginDateTime or EndDateTime subscribes to that control's ValueChanged and Validated
 * events. Depending on AutoCheck, one of those events calls CheckEndDateTime or
 * CheckBeginDateTime, which moves the other control's value back into range. Changing any property
 * runs CheckRange, which narrows both controls' MinDate/MaxDate bounds by the span and keeps the
 * end value no earlier than the begin value. The shared _isSetting flag stops a value written by a
 * check from starting another check through the events that write raises.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 定义文本框日期范围区间基类组件。
    /// </summary>
    [ToolboxBitmap(typeof(DtrDateTimeRange), "ToolboxBitmap.DateTimeRange_00.bmp")]
    public class DtrDateRange : Component
    {
        #region 字段

        /// <summary>
        /// Start control; CheckBeginDateTime moves its value when the end changes.
        /// </summary>
        private IDateRange _beginDateTime;
        /// <summary>
        /// End control; CheckEndDateTime moves its value when the begin changes, and CheckRange
        /// moves it when the two values are out of order.
        /// </summary>
        private IDateRange _endDateTime;
        /// <summary>
        /// Unit in which _maxTimeSpan is counted, applied through GetDateTime.
        /// </summary>
        private DateRangeUnit _rangeUnit;
        /// <summary>
        /// Largest allowed distance between the two values, in _rangeUnit units; 0 means only their
        /// order is enforced. It is never negative, because the setter clamps it.
        /// </summary>
        private int _maxTimeSpan;
        /// <summary>
        /// True while a check is writing to a control, so the events raised by that write return
        /// without checking again.
        /// </summary>
        private bool _isSetting;
        /// <summary>
        /// Decides which event of each control triggers a check; with None, CheckRange returns
        /// early and neither handler calls a check.
        /// </summary>
        private DateTimeRangeAutoCheck _autoCheck = DateTimeRangeAutoCheck.OnValidated;
        /// <summary>
        /// While set, CheckRange returns at once. It starts cleared, so the setters apply the range.
        /// </summary>
        private bool _notCheckRange = false;

        #endregion
        #region 公共属性

        /// <summary>
        /// 获取或设置是否自动验证日期。
        /// </summary>
        /// <value>默认为 OnValidated。</value>
        [Category("CustomerEx")]
        [DefaultValue(typeof(DateTimeRangeAutoCheck), "OnValidated")]
        [Description("获取或设置是否自动验证日期。")]
        public DateTimeRangeAutoCheck AutoCheck
        {
            get
            {
                return _autoCheck;
            }
            set
            {
                // An unchanged mode skips the recheck; a new mode reapplies the range at once.
                if (_autoCheck != value)
                {
                    _autoCheck = value;
                    CheckRange();
                }
            }
        }

        /// <summary>
        /// 获取或设置开始日期。
        /// <para>注意：BeginDateTime 与 EndDateTime 赋于相同的值时，会报异常。</para>
        /// </summary>
        [Category("CustomerEx")]
        [DefaultValue((String)null)]
        [Description("获取或设置开始日期。")]
        [TypeConverter(typeof(SelectedDTPConverter<IDateRange>))]
        public IDateRange BeginDateTime
        {
            get
            {
                return _beginDateTime;
            }
            set
            {
                if (_beginDateTime != value)
                {
                    // One control can't be both ends: assigning the current end control here is
                    // ignored and the existing begin control stays.
                    if (_endDateTime != null && _endDateTime == value)
                    {
                        return;
                    }

                    // The old control is unhooked first so its events no longer move the end value
                    // once it is replaced.
                    if (_beginDateTime != null)
                    {
                        _beginDateTime.ValueChanged -= new EventHandler(BeginDateTime_ValueChanged);
                        _beginDateTime.Validated -= new EventHandler(BeginDateTime_Validated);
                    }
                    _beginDateTime = value;
                    if (_beginDateTime != null)
                    {
                        // Hooking after the field is set means the handlers read the new control.
                        _beginDateTime.ValueChanged += new EventHandler(BeginDateTime_ValueChanged);
                        _beginDateTime.Validated += new EventHandler(BeginDateTime_Validated);
                    }

                    // After assigning null, CheckRange returns without change because a control is
                    // missing.
                    CheckRange();
                }
            }
        }

        /// <summary>
        /// 获取或设置结束日期。
        /// <para>注意：BeginDateTime 与 EndDateTime 赋于相同的值时，会报异常。</para>
        /// </summary>
        [Category("CustomerEx")]
        [DefaultValue((String)null)]
        [Description("获取或设置结束日期。")]
        [TypeConverter(typeof(SelectedDTPConverter<IDateRange>))]
        public IDateRange EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            set
            {
                if (_endDateTime != value)
                {
                    // Mirror of the begin setter: assigning the current begin control as the end
                    // is ignored.
                    if (_beginDateTime != null && _beginDateTime == value)
                    {
                        return;
                    }

                    if (_endDateTime != null)
                    {
                        _endDateTime.ValueChanged -= new EventHandler(EndDateTime_ValueChanged);
                        _endDateTime.Validated -= new EventHandler(EndDateTime_Validated);
                    }
                    _endDateTime = value;
                    if (_endDateTime != null)
                    {
                        _endDateTime.ValueChanged += new EventHandler(EndDateTime_ValueChanged);
                        _endDateTime.Validated += new EventHandler(EndDateTime_Validated);
                    }

                    CheckRange();
                }
            }
        }

        /// <summary>
        /// 获取或设置最大日期间隔，0 无限制。
        /// </summary>
        [Category("CustomerEx")]
        [DefaultValue(0)]
        [Description("获取或设置最大日期间隔，0 无限制。")]
        public int MaxTimeSpan
        {
            get
            {
                return _maxTimeSpan;
            }
            set
            {
                // Negative spans become 0, e.g. -5 is stored as 0, which removes the span limit.
                if (value < 0)
                {
                    value = 0;
                }

                if (_maxTimeSpan != value)
                {
                    _maxTimeSpan = value;
                    CheckRange();
                }
            }
        }

        /// <summary>
        /// 获取或设置日期间隔单位。
        /// </summary>
        [Category("CustomerEx")]
        [DefaultValue(typeof(DateRangeUnit), "Year")]
        [Description("获取或设置日期间隔单位。")]
        public DateRangeUnit RangeUnit
        {
            get
            {
                return _rangeUnit;
            }
            set
            {
                // As with the other properties, only a real change reruns CheckRange.
                if (_rangeUnit != value)
                {
                    _rangeUnit = value;
                    CheckRange();
                }
            }
        }

        #endregion
        #region 方法
        #region 生命周期

        /// <summary>
        /// 初始化一个新的 DtrDateRange 类实例。
        /// </summary>
        public DtrDateRange()
        {
        }

        /// <summary>
        /// 将 DtrDateRange 组件添加到指定的容器。
        /// </summary>
        /// <param name="container">DtrDateRange 组件应添加到的容器。</param>
        public DtrDateRange(IContainer container)
        {
            // Registers the component with the container supplied by the form so the container
            // disposes it along with the form's other components.
            container.Add(this);
        }

        #endregion
        #region 事件处理

        /// <summary>
        /// The begin value moved, so the end value is the one corrected.
        /// </summary>
        private void BeginDateTime_ValueChanged(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValueChanged)
            {
                CheckEndDateTime();
            }
        }

        /// <summary>
        /// The end value moved, so the begin value is pulled into range instead of undoing the
        /// user's edit.
        /// </summary>
        private void EndDateTime_ValueChanged(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValueChanged)
            {
                CheckBeginDateTime();
            }
        }

        /// <summary>
        /// Same correction as on value change, but it runs only after the begin control validates,
        /// when AutoCheck is OnValidated.
        /// </summary>
        private void BeginDateTime_Validated(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValidated)
            {
                CheckEndDateTime();
            }
        }

        /// <summary>
        /// Validated counterpart for the end control; it corrects the begin value.
        /// </summary>
        private void EndDateTime_Validated(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValidated)
            {
                CheckBeginDateTime();
            }
        }

        #endregion
        #region 业务逻辑

        /// <summary>
        /// Moves the begin value so it is not after the end value and, with a span limit, not more
        /// than the span before it. Only one bound can be broken at a time, so each branch returns
        /// after its write.
        /// </summary>
        protected virtual void CheckBeginDateTime()
        {
            // There is nothing to compare while a control or value is missing. _isSetting makes
            // the begin control's ValueChanged, raised by the write below, return from
            // CheckEndDateTime at once.
            if (_beginDateTime == null || _beginDateTime.Value == null || _endDateTime == null || _endDateTime.Value == null || _isSetting)
            {
                return;
            }

            try
            {
                _isSetting = true;
                // With no span limit only the order is kept: an end value earlier than the begin
                // value sets the begin value equal to it.
                if (_maxTimeSpan == 0)
                {
                    if (_endDateTime.Value < _beginDateTime.Value)
                    {
                        _beginDateTime.Value = _endDateTime.Value;
                    }
                    return;
                }

                // The end value caps the begin value whatever the span.
                DateTime dateTime_rangeUpper = _endDateTime.Value.Value;
                if (_beginDateTime.Value > dateTime_rangeUpper)
                {
                    _beginDateTime.Value = dateTime_rangeUpper;
                    return;
                }

                // Example: MaxTimeSpan 30 with unit Day and the end on day D gives a lower bound
                // of D minus 30 days, so a begin value at D minus 45 is raised to D minus 30.
                DateTime dateTime_rangeLower = GetDateTime(_endDateTime.Value.Value, -_maxTimeSpan, _rangeUnit);
                if (_beginDateTime.Value < dateTime_rangeLower)
                {
                    _beginDateTime.Value = dateTime_rangeLower;
                    return;
                }
            }
            finally
            {
                // Cleared in finally so that a throwing write to a control doesn't leave every
                // later check disabled.
                _isSetting = false;
            }
        }

        /// <summary>
        /// Mirror of CheckBeginDateTime that moves the end value instead: not before the begin
        /// value and, with a span limit, not more than the span after it.
        /// </summary>
        protected virtual void CheckEndDateTime()
        {
            if (_beginDateTime == null || _beginDateTime.Value == null || _endDateTime == null || _endDateTime.Value == null || _isSetting)
            {
                return;
            }

            try
            {
                _isSetting = true;
                if (_maxTimeSpan == 0)
                {
                    if (_endDateTime.Value < _beginDateTime.Value)
                    {
                        _endDateTime.Value = _beginDateTime.Value;
                    }
                    return;
                }

                DateTime dateTime_rangeLower = _beginDateTime.Value.Value;
                if (_endDateTime.Value < dateTime_rangeLower)
                {
                    _endDateTime.Value = dateTime_rangeLower;
                    return;
                }

                // Example: MaxTimeSpan 2 with unit Year and the begin value in year Y gives an
                // upper bound on the same day in year Y+2, and a later end value is lowered to it.
                DateTime dateTime_rangeUpper = GetDateTime(_beginDateTime.Value.Value, _maxTimeSpan, _rangeUnit);
                if (_endDateTime.Value > dateTime_rangeUpper)
                {
                    _endDateTime.Value = dateTime_rangeUpper;
                    return;
                }
            }
            finally
            {
                _isSetting = false;
            }
        }

        /// <summary>
        /// Runs when a property changes. Unlike the per-event checks, it mainly limits what can be
        /// picked: it narrows each control's MinDate/MaxDate against the other control's bounds,
        /// then lifts the end value to the begin value if it is earlier.
        /// </summary>
        protected virtual void CheckRange()
        {
            if (_notCheckRange)
            {
                return;
            }

            // None disables range enforcement; a missing control or empty value leaves nothing to
            // compare.
            if (_autoCheck == DateTimeRangeAutoCheck.None || _beginDateTime == null || _beginDateTime.Value == null || _endDateTime == null || _endDateTime.Value == null || _isSetting)
            {
                return;
            }

            try
            {
                _isSetting = true;
                // With no span limit the bounds are left alone and only the order of the values is
                // kept.
                if (_maxTimeSpan == 0)
                {
                    if (_endDateTime.Value < _beginDateTime.Value)
                    {
                        _endDateTime.Value = _beginDateTime.Value;
                    }
                    return;
                }

                // End bounds: not below the begin control's lowest date, and not above its highest
                // date plus the span. For example, a 7-day span and a begin MaxDate X cap the end
                // MaxDate at X plus 7 days.
                DateTime dateTime_rangeLower = _beginDateTime.MinDate;
                DateTime dateTime_rangeUpper = GetDateTime(_beginDateTime.MaxDate, _maxTimeSpan, _rangeUnit);
                if (_endDateTime.MinDate < dateTime_rangeLower)
                {
                    _endDateTime.MinDate = dateTime_rangeLower;
                }
                if (_endDateTime.MaxDate > dateTime_rangeUpper)
                {
                    _endDateTime.MaxDate = dateTime_rangeUpper;
                }

                // Begin bounds use the end bounds that were just narrowed: not below the end's
                // lowest date minus the span, and not above the end's highest date.
                dateTime_rangeLower = GetDateTime(_endDateTime.MinDate, -_maxTimeSpan, _rangeUnit);
                dateTime_rangeUpper = _endDateTime.MaxDate;
                if (_beginDateTime.MinDate < dateTime_rangeLower)
                {
                    _beginDateTime.MinDate = dateTime_rangeLower;
                }
                if (_beginDateTime.MaxDate > dateTime_rangeUpper)
                {
                    _beginDateTime.MaxDate = dateTime_rangeUpper;
                }
                // Narrowing the bounds doesn't reorder the existing values, so the end value is
                // lifted to the begin value when it is earlier.
                if (_endDateTime.Value < _beginDateTime.Value)
                {
                    _endDateTime.Value = _beginDateTime.Value;
                }
                _isSetting = false;
            }
            finally
            {
                _isSetting = false;
            }
        }

        /// <summary>
        /// Shifts dt by ts units of ru; a negative ts moves back. Any other unit gives the date
        /// part of DateTime.MaxValue for a positive ts and of DateTime.MinValue otherwise, and so
        /// does a result outside the DateTime range. Bounds computed near the limits therefore
        /// saturate instead of throwing.
        /// </summary>
        protected virtual DateTime GetDateTime(DateTime dt, int ts, DateRangeUnit ru)
        {
            try
            {
                switch (ru)
                {
                    case DateRangeUnit.Year:
                        return dt.AddYears(ts);
                    case DateRangeUnit.Month:
                        return dt.AddMonths(ts);
                    case DateRangeUnit.Day:
                        return dt.AddDays(ts);
                    default:
                        return ts > 0 ? DateTime.MaxValue.Date : DateTime.MinValue.Date;
                }
            }
            catch
            {
                // AddYears, AddMonths and AddDays throw past the DateTime range. For example, a
                // MaxDate near DateTime.MaxValue plus one year lands here and returns
                // DateTime.MaxValue.Date.
                return ts > 0 ? DateTime.MaxValue.Date : DateTime.MinValue.Date;
            }
        }

        #endregion
        #endregion
    }
}
