/*
 * Does the same job as the date range component, but for two time-of-day pickers whose values are
 * TimeSpan offsets within a single day. Assigning BeginDateTime or EndDateTime subscribes to that
 * picker's events. Depending on AutoCheck, a change on one side triggers a correction of the other
 * side. Property changes run CheckRange, which narrows both pickers' MinTime/MaxTime. GetTimeSpan
 * shifts a time by whole hours, minutes, seconds or milliseconds, and clamps any result that would
 * cross midnight to the start or end of the day.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 时间范围
    /// </summary>
    [ToolboxBitmap(typeof(DtrDateTimeRange), "ToolboxBitmap.DateTimeRange_00.bmp")]
    public class DtrTimeRange : Component
    {
        /// <summary>
        /// Start picker; it is subscribed to only while assigned.
        /// </summary>
        private ITimeRange _beginDateTime;
        /// <summary>
        /// Re-entrancy guard shared by the three check methods; it is cleared in each finally.
        /// </summary>
        private bool _isSetting;
        private ITimeRange _endDateTime;
        /// <summary>
        /// Defaults to Hour, which matches the DefaultValue on RangeUnit.
        /// </summary>
        private TimeRangeUnit _rangeUnit = TimeRangeUnit.Hour;
        /// <summary>
        /// Span limit in _rangeUnit units; 0 enforces only that start is not after end.
        /// </summary>
        private int _maxTimeSpan;
        private DateTimeRangeAutoCheck _autoCheck = DateTimeRangeAutoCheck.OnValidated;
        private bool _notCheckRange = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DtrTimeRange()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public DtrTimeRange(IContainer container)
        {
            // Adds this component to the container, which then disposes it.
            container.Add(this);
        }

        /// <summary>
        /// 获取或设置是否自动验证时间。
        /// </summary>
        [DefaultValue(typeof(DateTimeRangeAutoCheck), "OnValidated")]
        [Description("获取或设置是否自动验证时间。")]
        [Category("CustomerEx")]
        public DateTimeRangeAutoCheck AutoCheck
        {
            get { return _autoCheck; }
            set
            {
                if (_autoCheck != value)
                {
                    _autoCheck = value;
                    // Re-checks the bounds under the new mode.
                    CheckRange();
                }
            }
        }
        /// <summary>
        /// 获取或设置开始时间。
        /// </summary>
        [Description("获取或设置开始时间。")]
        [Category("CustomerEx")]
        [TypeConverter(typeof(SelectedDTPConverter<ITimeRange>))]
        [DefaultValue(null)]
        public ITimeRange BeginDateTime
        {
            get { return _beginDateTime; }
            set
            {
                if (_beginDateTime != value)
                {
                    // Assigning the picker already used as the end is silently ignored.
                    if (_endDateTime != null && _endDateTime == value) { return; }
                    if (_beginDateTime != null)
                    {
                        // Unhooks the previous picker before switching, so old controls stop
                        // triggering checks.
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
        /// 获取或设置结束时间。
        /// </summary>
        [Description("获取或设置结束时间。")]
        [Category("CustomerEx")]
        [TypeConverter(typeof(SelectedDTPConverter<ITimeRange>))]
        [DefaultValue(null)]
        public ITimeRange EndDateTime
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
        /// 获取或设置最大时间间隔，0 无限制。
        /// </summary>
        [Description("获取或设置最大时间间隔，0 无限制。")]
        [Category("CustomerEx")]
        [DefaultValue(0)]
        public int MaxTimeSpan
        {
            get { return _maxTimeSpan; }
            set
            {
                // Negative input collapses to 0, which means no limit.
                if (value < 0) { value = 0; }
                if (_maxTimeSpan != value)
                {
                    _maxTimeSpan = value;
                    CheckRange();
                }
            }
        }
        /// <summary>
        /// 获取或设置时间间隔单位。
        /// </summary>
        [Description("获取或设置时间间隔单位。")]
        [Category("CustomerEx")]
        [DefaultValue(typeof(TimeRangeUnit), "Hour")]
        public TimeRangeUnit RangeUnit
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
        /// The start's events fix the end, and the end's events fix the start. Each handler acts
        /// only in its matching AutoCheck mode.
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
        /// 验证开始时间
        /// </summary>
        protected virtual void CheckBeginDateTime()
        {
            // Needs both pickers with values, and no check already in progress.
            if (_beginDateTime == null || !_beginDateTime.Value.HasValue
                || _endDateTime == null || !_endDateTime.Value.HasValue || _isSetting) { return; }
            try
            {
                _isSetting = true;
                if (_maxTimeSpan == 0)
                {
                    if (_endDateTime.Value < _beginDateTime.Value) { _beginDateTime.Value = _endDateTime.Value; }
                }
                else
                {
                    var dt = _endDateTime.Value.Value;
                    if (_beginDateTime.Value > dt) { _beginDateTime.Value = dt; return; }
                    dt = GetTimeSpan(_endDateTime.Value.Value, -_maxTimeSpan, _rangeUnit);
                    // Example: Minute unit, span 30, end 10:00. The start is clamped up to 09:30
                    // if earlier, or down to 10:00 if later.
                    if (_beginDateTime.Value < dt) { _beginDateTime.Value = dt; return; }
                }
            }
            finally { _isSetting = false; }
        }
        /// <summary>
        /// 验证结束时间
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
                    // Without a span, a start later than the end moves the end up to the start.
                    if (_endDateTime.Value < _beginDateTime.Value) { _endDateTime.Value = _beginDateTime.Value; }
                }
                else
                {
                    var dt = _beginDateTime.Value.Value;
                    if (_endDateTime.Value < dt) { _endDateTime.Value = dt; return; }
                    dt = GetTimeSpan(_beginDateTime.Value.Value, _maxTimeSpan, _rangeUnit);
                    // Example: Hour unit, span 3, start 22:00. GetTimeSpan would pass midnight, so
                    // the upper bound becomes the end-of-day constant.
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
            // Returns when AutoCheck is None, when either picker or value is missing, or when
            // re-entered during another check.
            if (_autoCheck == DateTimeRangeAutoCheck.None || _beginDateTime == null || !_beginDateTime.Value.HasValue
                || _endDateTime == null || !_endDateTime.Value.HasValue || _isSetting) { return; }
            try
            {
                _isSetting = true;
                if (_maxTimeSpan == 0)
                {
                    if (_endDateTime.Value < _beginDateTime.Value) { _endDateTime.Value = _beginDateTime.Value; }
                }
                else
                {
                    var minDt = _beginDateTime.MinTime;
                    // The end's MaxTime is capped at the start's MaxTime plus the span, and its
                    // MinTime is kept at or above the start's MinTime.
                    var maxDt = GetTimeSpan(_beginDateTime.MaxTime, _maxTimeSpan, _rangeUnit);
                    if (_endDateTime.MinTime < minDt) { _endDateTime.MinTime = minDt; }
                    if (_endDateTime.MaxTime > maxDt) { _endDateTime.MaxTime = maxDt; }
                    // The start's bounds are then derived from the end's narrowed bounds.
                    // Afterwards only the order of the values is corrected, not their distance.
                    minDt = GetTimeSpan(_endDateTime.MinTime, -_maxTimeSpan, _rangeUnit);
                    maxDt = _endDateTime.MaxTime;
                    if (_beginDateTime.MinTime < minDt) { _beginDateTime.MinTime = minDt; }
                    if (_beginDateTime.MaxTime > maxDt) { _beginDateTime.MaxTime = maxDt; }
                    if (_endDateTime.Value < _beginDateTime.Value) { _endDateTime.Value = _beginDateTime.Value; }
                }
                _isSetting = false;
            }
            finally { _isSetting = false; }
        }
        /// <summary>
        /// 获取时间间隔
        /// </summary>
        protected virtual TimeSpan GetTimeSpan(TimeSpan dt, int ts, TimeRangeUnit ru)
        {
            try
            {
                // Anchors the offset on today's date, so that the addition can be checked for
                // crossing midnight.
                var ddt = DateTime.Now.Date + dt;
                DateTime eddt;
                switch (ru)
                {
                    case TimeRangeUnit.Hour: eddt = ddt.AddHours(ts); break;
                    case TimeRangeUnit.Minute: eddt = ddt.AddMinutes(ts); break;
                    case TimeRangeUnit.Second: eddt = ddt.AddSeconds(ts); break;
                    case TimeRangeUnit.Millisecond: eddt = ddt.AddMilliseconds(ts); break;
                    // An unknown unit yields the day boundary in the direction of ts.
                    default: return ts > 0 ? Constant.TimeSpanEndDay : Constant.TimeSpanBeginDay;
                }
                // Results that spill into another day are clamped. Example: 01:00 minus 3 hours
                // falls on the previous day and gives Constant.TimeSpanBeginDay.
                if (eddt.Date > ddt.Date) { return Constant.TimeSpanEndDay; }
                if (eddt.Date < ddt.Date) { return Constant.TimeSpanBeginDay; }
                return eddt.TimeOfDay;
            }
            catch { return ts > 0 ? Constant.TimeSpanEndDay : Constant.TimeSpanBeginDay; }
        }
    }
}
