namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// ChkFlagCheckBox 的选中状态（值为 FlagBoxChecked 的计算结果）
    /// </summary>
    public enum FlagCheckBoxChecked
    {
        None = -1,
        No = 0,
        Yes = 1,
        All = 2
    }
}
