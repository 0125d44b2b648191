/*
 * Option enums for text boxes: how text is selected on entering, when separators and decimals
 * show, and which input limits apply.
 */
using System;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 进入文本框时选中文本的方式
    /// </summary>
    public enum EnteredSelectTextStyle
    {
        All,
        Left,
        Right
    }

    /// <summary>
    /// 千分位、小数位的显示方式
    /// </summary>
    public enum ShowDigitalKind
    {
        Always,
        NoFocus
    }

    /// <summary>
    /// 输入限制种类
    /// </summary>
    [Flags]
    public enum LimitInputKind
    {
        None = 0,
        Integer = 1,
        Decimal = 2,
        Range = 4
    }
}
