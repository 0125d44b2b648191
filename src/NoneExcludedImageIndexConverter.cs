using System.ComponentModel;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 回决定是否在标准值集合中包括 "无" 的 TypeConverter。 此类不能被继承。
    /// </summary>
    internal sealed class NoneExcludedImageIndexConverter : ImageIndexConverter
    {
        /// <summary>
        /// 获取一个值，指示是否在标准值列表中显示 "无" 值。
        /// </summary>
        protected override bool IncludeNoneAsStandardValue
        {
            get
            {
                // Returning false leaves "none" out of the image-index dropdown in the designer.
                return false;
            }
        }
    }
}
