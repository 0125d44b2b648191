/*
 * Lets the designer and property grid convert a DNumber to and from text and serialize it as a
 * constructor call. Text is split on the culture's list separator into exactly two integers.
 * Writing back joins X and Y with that separator plus a space, so the two directions round-trip.
 * CreateInstance and GetProperties let the grid edit X and Y as sub-properties and rebuild the
 * value from them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 　类型转换
    /// </summary>
    public class DNumberConverter : TypeConverter
    {
        /// <summary>
        /// 返回指示是否可执行从特定类型到 DNumber 类型转换的值。
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are accepted in addition to whatever the base converter accepts.
            return ((sourceType == typeof(string))
                    || (base.CanConvertFrom(context, sourceType)));
        }

        /// <summary>
        /// 返回指示是否可执行从 DNumber 类型到特定类型转换的值。
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor support lets designer code generation emit a constructor call for
            // the value.
            return ((destinationType == typeof(InstanceDescriptor))
                    || (base.CanConvertTo(context, destinationType)));
        }

        /// <summary>
        /// 从特定类型向 DNumber 转换。
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {

            string stringValue = value as string;
            if (stringValue == null)
                return base.ConvertFrom(context, culture, value);

            string trimmed = stringValue.Trim();
            // Blank or whitespace-only text yields null rather than an error.
            if (trimmed.Length == 0)
                return null;

            if (culture == null)
                culture = CultureInfo.CurrentCulture;

            // Parse the DNumber from a string in the form: "X, Y"
            char separator = culture.TextInfo.ListSeparator[0];
            // Only the first character of the list separator is used; with a separator of "," the
            // text "3, 7" splits into "3" and " 7".
            string[] tokens = trimmed.Split(separator);
            int[] values = new int[tokens.Length];

            // Each token is parsed by the culture-aware int converter, so a non-numeric token
            // throws from that converter before the count is checked.
            TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));

            // Now try to convert each string token into an int, using the
            // language-dependant converter.

            for (int i = 0; i < values.Length; i++)
                values[i] = (int)intConverter.ConvertFromString(context, culture, tokens[i]);

            // Any count other than two, such as "1, 2, 3", fails with an ArgumentException.
            if (values.Length == 2)
            {
                // If we successfully converted 2 integers, build a DNumber structure.
                return new DNumber(values[0], values[1]);
            }
            else
            {
                // Otherwise, we failed the conversion.
                throw new ArgumentException("TextParseFailedFormat");
            }
        }

        /// <summary>
        /// 将 DNumber 转换为指定类型
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {

            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            if (value is DNumber)
            {

                if (destinationType == typeof(string))
                {

                    DNumber pos = (DNumber)value;

                    if (culture == null)
                        culture = CultureInfo.CurrentCulture;

                    // The separator gains a space, so X = 3 and Y = 7 become "3, 7" under a comma
                    // list separator, which ConvertFrom reads back.
                    string sep = culture.TextInfo.ListSeparator + " ";
                    TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
                    string[] strings = new string[2];
                    int nElements = 0;

                    // Convert each of the item using the TypeConverter for int.
                    strings[nElements++] = intConverter.ConvertToString(context, culture, pos.X);
                    strings[nElements++] = intConverter.ConvertToString(context, culture, pos.Y);

                    // Finally, join them into a single string.
                    return string.Join(sep, strings);
                }

                if (destinationType == typeof(InstanceDescriptor))
                {

                    DNumber dn = (DNumber)value;
                    // If no (int, int) constructor is found, control falls through to the base
                    // converter.
                    ConstructorInfo ci = typeof(DNumber).GetConstructor(new Type[] { typeof(int), typeof(int) });
                    if (ci != null)
                    {
                        return new InstanceDescriptor(ci, new object[] { dn.X, dn.Y });
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        ///  从一组更改的属性创建对象
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {

            if (propertyValues == null)
            {
                throw new ArgumentNullException("propertyValues");
            }

            // The keys must be exactly "X" and "Y", matching the sub-property names exposed by
            // GetProperties.
            object x = propertyValues["X"];
            object y = propertyValues["Y"];

            // Establish supplied values aren't null and are ints.

            if ((x == null) || (y == null) ||
                !(x is int) || !(y is int))
            {
                // Missing or non-int entries are rejected here, before any construction.
                throw new ArgumentException("PropertyValueInvalidEntry");
            }

            return new DNumber((int)x, (int)y);
        }

        /// <summary>
        /// 返回指示是否可通过共享 valueChanged 方法才编辑创建对象并更改对象的值。
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// 检索在指定值类型中创建的 DNumber的属性
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(DNumber), attributes);
            // Sorted so that X is listed before Y.
            return props.Sort(new string[] { "X", "Y" });
        }

        /// <summary>
        ///　返回指示是否可查找此对象支持的属性的值
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
