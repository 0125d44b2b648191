/*
 * Interfaces that the library's controls implement: a marker, a state switch around asynchronous
 * calls, must-input flags, data validation that exposes an error code and message, and handling of
 * messages from a child native window. Since IDataVerifiable extends IMustInput, every verifiable
 * control also carries the must-input settings.
 */
namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 本控件库控件的标记接口
    /// </summary>
    public interface IDKControl
    {
    }

    /// <summary>
    /// 异步通讯时控件的状态切换（FormBase.DoAsync 调用）
    /// </summary>
    public interface IAsyncControl
    {
        /// <summary>
        /// doFocus is passed by reference so an implementation can change it for the caller.
        /// </summary>
        void BeginAsync(ref bool doFocus);
        void EndAsync();
    }

    /// <summary>
    /// 必须输入项目
    /// </summary>
    public interface IMustInput
    {
        bool MustInput { get; set; }
        bool ShowMustInputAlert { get; set; }
    }

    /// <summary>
    /// 可校验数据的控件
    /// </summary>
    public interface IDataVerifiable : IMustInput
    {
        bool ShowBorderColor { get; set; }
        string CDItemName { get; set; }
        InputErrorAlert InputErrorAlert { get; set; }
        bool CanLostFocusOnError { get; set; }
        bool HasError { get; }
        ControlErrorCode ErrorCode { get; }
        string ErrorMessage { get; }
        bool ValidateData();
        void ClearValue();
    }

    /// <summary>
    /// 接收 ChildNativeWindow 子窗体消息的控件
    /// </summary>
    public interface IChildNativeWindow
    {
        bool ChildWndProc(ChildNativeWindow child, ref System.Windows.Forms.Message m);
    }
}
