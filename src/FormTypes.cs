namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 本控件库的窗体
    /// </summary>
    public interface IDKForm
    {
        string FormCode { get; set; }
    }

    /// <summary>
    /// 对话框窗体（FormDialog）
    /// </summary>
    public interface IFormDialog : IDKForm
    {
    }

    /// <summary>
    /// 非模式窗体（FormMultiple）
    /// </summary>
    public interface IFormMultiple : IDKForm
    {
    }

    /// <summary>
    /// 窗体类型
    /// </summary>
    public enum FormType
    {
        Select,
        Add,
        Copy
    }
}
