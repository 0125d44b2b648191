namespace Brisalin.WinForm.Controls
{   
    /// <summary>
    ///文本補白样式
    /// </summary>
    public enum TextPadStyle
    {
//文本左边补白
        Left=0,
        // 文本右边补白
        Right=1
    }
}
