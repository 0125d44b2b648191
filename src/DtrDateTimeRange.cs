/*
 * Keeps two date/time pickers in order as a start and end pair, and optionally limits how far
 * apart they may be. Assigning BeginDateTime or EndDateTime hooks that control's ValueChanged and
 * Validated events. Depending on AutoCheck, the handlers correct the opposite endpoint: editing
 * the start adjusts the end, and editing the end adjusts the start. Changing any property runs
 * CheckRange, which narrows both controls' MinDate/MaxDate to the allowed span. The _isSetting
 * flag is shared by all three check methods so that a correction made by one cannot start another.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 日期范围
    /// </summary>
    [ToolboxBitmap(typeof(DtrDateTimeRange), "ToolboxBitmap.DateTimeRange_00.bmp")]
    public class DtrDateTimeRange : Component
    {
        /// <summary>
        /// Start picker; while it is set, this component is subscribed to its ValueChanged and
        /// Validated events.
        /// </summary>
        private IDateTimeRange _beginDateTime;
        /// <summary>
        /// Set while a check is writing to a picker, so that checks started by that write return at
        /// once instead of recursing.
        /// </summary>
        private bool _isSetting;
        private IDateTimeRange _endDateTime;
        private DateTimeRangeUnit _rangeUnit;
        /// <summary>
        /// Allowed distance between start and end, counted in _rangeUnit; 0 means only the order is
        /// enforced.
        /// </summary>
        private int _maxTimeSpan;
        private DateTimeRangeAutoCheck _autoCheck = DateTimeRangeAutoCheck.OnValidated;
        private bool _notCheckRange = false;


        /// <summary>
        /// 构造函数
        /// </summary>
        public DtrDateTimeRange()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public DtrDateTimeRange(IContainer container)
        {
            // Registers with the container so that this component is disposed along with it.
            container.Add(this);
        }

        /// <summary>
        /// 获取或设置是否自动验证日期/时间。
        /// </summary>
        [DefaultValue(typeof(DateTimeRangeAutoCheck), "OnValidated")]
        [Description("获取或设置是否自动验证日期/时间。")]
        [Category("CustomerEx")]
        public DateTimeRangeAutoCheck AutoCheck
        {
            get { return _autoCheck; }
            set
            {
                if (_autoCheck != value)
                {
                    _autoCheck = value;
                    // Re-applies the bounds at once under the new mode; with None, CheckRange and
                    // all four event handlers do nothing.
                    CheckRange();
                }
            }
        }
        /// <summary>
        /// 获取或设置开始日期/时间。
        /// </summary>
        [Description("获取或设置开始日期/时间。")]
        [Category("CustomerEx")]
        [TypeConverter(typeof(SelectedDTPConverter<IDateTimeRange>))]
        [DefaultValue(null)]
        public IDateTimeRange BeginDateTime
        {
            get { return _beginDateTime; }
            set
            {
                if (_beginDateTime != value)
                {
                    // The same picker cannot be both the start and the end; such an assignment is
                    // ignored without error.
                    if (_endDateTime != null && _endDateTime == value) { return; }
                    if (_beginDateTime != null)
                    {
                        // Detaches from the previous picker first, so it stops driving checks and
                        // a re-assigned picker does not end up with duplicate handlers.
                        _beginDateTime.ValueChanged -= BeginDateTime_ValueChanged;
                        _beginDateTime.Validated -= BeginDateTime_Validated;
                    }
                    _beginDateTime = value;
                    if (_beginDateTime != null)
                    {
                        _beginDateTime.ValueChanged += BeginDateTime_ValueChanged;
                        _beginDateTime.Validated += BeginDateTime_Validated;
                    }
                    CheckRange();
                }
            }
        }
        /// <summary>
        /// 获取或设置结束日期/时间。
        /// </summary>
        [Description("获取或设置结束日期/时间。")]
        [Category("CustomerEx")]
        [TypeConverter(typeof(SelectedDTPConverter<IDateTimeRange>))]
        [DefaultValue(null)]
        public IDateTimeRange EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                if (_endDateTime != value)
                {
                    if (_beginDateTime != null && _beginDateTime == value) { return; }
                    if (_endDateTime != null)
                    {
                        _endDateTime.ValueChanged -= EndDateTime_ValueChanged;
                        _endDateTime.Validated -= EndDateTime_Validated;
                    }
                    _endDateTime = value;
                    if (_endDateTime != null)
                    {
                        _endDateTime.ValueChanged += EndDateTime_ValueChanged;
                        _endDateTime.Validated += EndDateTime_Validated;
                    }
                    CheckRange();
                }
            }
        }
        /// <summary>
        /// 获取或设置最大日期/时间间隔，0 无限制。
        /// </summary>
        [Description("获取或设置最大日期/时间间隔，0 无限制。")]
        [Category("CustomerEx")]
        [DefaultValue(0)]
        public int MaxTimeSpan
        {
            get { return _maxTimeSpan; }
            set
            {
                // Negative values are treated as 0, which means no limit.
                if (value < 0) { value = 0; }
                if (_maxTimeSpan != value)
                {
                    _maxTimeSpan = value;
                    CheckRange();
                }
            }
        }
        /// <summary>
        /// 获取或设置日期/时间间隔单位。
        /// </summary>
        [Description("获取或设置日期/时间间隔单位。")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(DateTimeRangeUnit), "Year")]
        public DateTimeRangeUnit RangeUnit
        {
            get { return _rangeUnit; }
            set
            {
                if (_rangeUnit != value)
                {
                    _rangeUnit = value;
                    CheckRange();
                }
            }
        }

        /// <summary>
        /// Each handler acts only when AutoCheck matches its event kind, and it corrects the other
        /// endpoint, never the one that raised the event.
        /// </summary>
        private void BeginDateTime_ValueChanged(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValueChanged) { CheckEndDateTime(); }
        }
        private void EndDateTime_ValueChanged(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValueChanged) { CheckBeginDateTime(); }
        }
        private void BeginDateTime_Validated(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValidated) { CheckEndDateTime(); }
        }
        private void EndDateTime_Validated(object sender, EventArgs e)
        {
            if (_autoCheck == DateTimeRangeAutoCheck.OnValidated) { CheckBeginDateTime(); }
        }

        /// <summary>
        /// 验证开始日期/时间
        /// </summary>
        protected virtual void CheckBeginDateTime()
        {
            // Does nothing unless both pickers exist and hold a value; it also returns if a check
            // is already running.
            if (_beginDateTime == null || !_beginDateTime.Value.HasValue
                || _endDateTime == null || !_endDateTime.Value.HasValue || _isSetting) { return; }
            try
            {
                _isSetting = true;
                if (_maxTimeSpan == 0)
                {
                    // Without a span limit, an end earlier than the start pulls the start back to
                    // the end.
                    if (_endDateTime.Value < _beginDateTime.Value) { _beginDateTime.Value = _endDateTime.Value; }
                }
                else
                {
                    var dt = _endDateTime.Value.Value;
                    if (_beginDateTime.Value > dt) { _beginDateTime.Value = dt; return; }
                    dt = GetDateTime(_endDateTime.Value.Value, -_maxTimeSpan, _rangeUnit);
                    // Example: Hour unit, MaxTimeSpan 3, end 10:00. The lower bound is 07:00, so a
                    // start of 06:00 becomes 07:00. The early returns still pass through finally,
                    // which clears _isSetting.
                    if (_beginDateTime.Value < dt) { _beginDateTime.Value = dt; return; }
                }
            }
            finally { _isSetting = false; }
        }
        /// <summary>
        /// 验证结束日期/时间
        /// </summary>
        protected virtual void CheckEndDateTime()
        {
            if (_beginDateTime == null || !_beginDateTime.Value.HasValue
                || _endDateTime == null || !_endDateTime.Value.HasValue || _isSetting) { return; }
            try
            {
                _isSetting = true;
                if (_maxTimeSpan == 0)
                {
                    // Mirrors CheckBeginDateTime. Here the start is fixed and the end is clamped
                    // into the range from start to start plus span.
                    if (_endDateTime.Value < _beginDateTime.Value) { _endDateTime.Value = _beginDateTime.Value; }
                }
                else
                {
                    var dt = _beginDateTime.Value.Value;
                    if (_endDateTime.Value < dt) { _endDateTime.Value = dt; return; }
                    dt = GetDateTime(_beginDateTime.Value.Value, _maxTimeSpan, _rangeUnit);
                    if (_endDateTime.Value > dt) { _endDateTime.Value = dt; return; }
                }
            }
            finally { _isSetting = false; }
        }
        /// <summary>
        /// 检查间隔
        /// </summary>
        protected virtual void CheckRange()
        {
            if (_notCheckRange) { return; }
            // None disables this pass, and so does a missing picker value. _isSetting makes the
            // check skip when it is reached from another check's write.
            if (_autoCheck == DateTimeRangeAutoCheck.None || _beginDateTime == null || !_beginDateTime.Value.HasValue
                || _endDateTime == null || !_endDateTime.Value.HasValue || _isSetting) { return; }
            try
            {
                _isSetting = true;
                if (_maxTimeSpan == 0)
                {
                    // Without a span limit only the order is enforced, by raising the end to the
                    // start.
                    if (_endDateTime.Value < _beginDateTime.Value) { _endDateTime.Value = _beginDateTime.Value; }
                }
                else
                {
                    var minDt = _beginDateTime.MinDate;
                    // The end can be no later than the start's MaxDate plus the span, and no
                    // earlier than the start's MinDate. Example: Day unit, span 7 lets the end
                    // reach 7 days past the latest allowed start.
                    var maxDt = GetDateTime(_beginDateTime.MaxDate, _maxTimeSpan, _rangeUnit);
                    if (_endDateTime.MinDate < minDt) { _endDateTime.MinDate = minDt; }
                    if (_endDateTime.MaxDate > maxDt) { _endDateTime.MaxDate = maxDt; }
                    // Once the end's bounds are narrowed, the start's bounds are derived back from
                    // them: no earlier than the end's MinDate minus the span, and no later than
                    // the end's MaxDate. Only Min/Max are narrowed here, never widened. The values
                    // themselves are only put in order; their distance is not clamped.
                    minDt = GetDateTime(_endDateTime.MinDate, -_maxTimeSpan, _rangeUnit);
                    maxDt = _endDateTime.MaxDate;
                    if (_beginDateTime.MinDate < minDt) { _beginDateTime.MinDate = minDt; }
                    if (_beginDateTime.MaxDate > maxDt) { _beginDateTime.MaxDate = maxDt; }
                    if (_endDateTime.Value < _beginDateTime.Value) { _endDateTime.Value = _beginDateTime.Value; }
                }
                _isSetting = false;
            }
            finally { _isSetting = false; }
        }
        /// <summary>
        /// 获取日期
        /// </summary>
        protected virtual DateTime GetDateTime(DateTime dt, int ts, DateTimeRangeUnit ru)
        {
            // The switch turns the signed count into a date offset. A negative ts moves backwards,
            // as callers do when deriving a start from an end.
            try
            {
                switch (ru)
                {
                    case DateTimeRangeUnit.Year: return dt.AddYears(ts);
                    case DateTimeRangeUnit.Month: return dt.AddMonths(ts);
                    case DateTimeRangeUnit.Day: return dt.AddDays(ts);
                    case DateTimeRangeUnit.Hour: return dt.AddHours(ts);
                    case DateTimeRangeUnit.Minute: return dt.AddMinutes(ts);
                    case DateTimeRangeUnit.Second: return dt.AddSeconds(ts);
                    case DateTimeRangeUnit.Millisecond: return dt.AddMilliseconds(ts);
                    // An unrecognised unit gives the extreme in the direction of ts, which in
                    // effect removes the limit.
                    default: return ts > 0 ? DateTime.MaxValue : DateTime.MinValue;
                }
            }
            catch { return ts > 0 ? DateTime.MaxValue : DateTime.MinValue; }
        }
    }
}
