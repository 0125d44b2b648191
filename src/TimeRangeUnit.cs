/*
 * Lists the units a time range can be measured in, from hours down to milliseconds.
 */
namespace Brisalin.WinForm.Controls
{   
    /// <summary>
    /// 时间范围单位
    /// </summary>
    public enum TimeRangeUnit
    {            
        /// <summary>
        /// Numbering starts at three, so the default value zero matches no named unit.
        /// </summary>
        Hour=3,
        Minute=4,
        Second=5,
        Millisecond=6
    }
}
