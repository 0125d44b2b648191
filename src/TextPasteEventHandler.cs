namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 处理文本粘贴事件的方法
    /// </summary>
    public delegate void TextPasteEventHandler(object sender,TextPasteEventArgs e);
}
