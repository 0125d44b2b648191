/*
 * Validation error codes whose Description holds a message format that takes the item name as {0},
 * plus the ways an input error can be shown.
 */
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 控件校验的错误编码，说明为错误信息的格式（{0}：项目名）
    /// </summary>
    public enum ControlErrorCode
    {
        [Description("")]
        DKC_0000,
        [Description("{0}必须输入。")]
        DKC_0001,
        /// <summary>
        /// Takes a second argument, {1}, after the item name.
        /// </summary>
        [Description("{0}的长度不能少于{1}位。")]
        DKC_0002,
        [Description("{0}的格式不正确。")]
        DKC_0004,
        [Description("{0}输入错误。")]
        DKC_C001
    }

    /// <summary>
    /// 输入错误时的提示方式
    /// </summary>
    public enum InputErrorAlert
    {
        None,
        Validated,
        Always
    }
}
