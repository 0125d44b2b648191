/*
 * An extension method that reads an enum value's Description attribute by reflection.
 */
using System;
using System.ComponentModel;

namespace Brisalin.Utilities
{
    public static class EnumEx
    {
        /// <summary>
        /// 取枚举值的 Description；没有时 nameIfNone 为 true 则返回枚举名，否则返回 null。
        /// </summary>
        public static string GetDescription(this Enum value, bool nameIfNone)
        {
            string name = value.ToString();
            // GetField returns null when ToString gives no member name, such as a bare number or a
            // combined flags list, and then no attributes are read.
            var field = value.GetType().GetField(name);
            var attributes = field == null ? null : (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            return nameIfNone ? name : null;
        }
    }
}
