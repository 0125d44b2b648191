/*
 * Offers a property-grid converter that lists references to components of type T.
 */
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 列表绑定控件属性：TypeConverter
    /// </summary>
    internal class SelectedDTPConverter<T> : ReferenceConverter
    {
        public SelectedDTPConverter()
            : base(typeof(T))
        {
        }
    }
}
