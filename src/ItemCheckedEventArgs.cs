/*
 * Provides an item-check event argument type that passes the index and the new and current check
 * states straight to the framework's ItemCheckEventArgs, and adds no members.
 */
using System.Windows.Forms;


namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 项目勾选状态更改事件使用的类。
    /// </summary>
    public class ItemCheckedEventArgs : System.Windows.Forms.ItemCheckEventArgs
    {
        #region ctor
        public ItemCheckedEventArgs(int index, CheckState newCheckValue, CheckState currentValue)
            : base(index, newCheckValue, currentValue)
        {
        }
        #endregion
    }
}
