/*
 * Text box for a code whose last run of digits is a serial number; it produces the next code by
 * adding to that number. The Regular pattern finds the digits in a group named "no". The text is
 * split around that group into a format string with a "{0}" placeholder, and the new number,
 * zero-padded to the old width, is put back in its place.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 编号与日期类文本框。
    /// </summary>
    [ToolboxBitmap(typeof(TextBox))]
    public class TxtCodeNo : TextBoxCodeBase
    {
        #region 字段

        /// <summary>
        /// Captures the last run of digits: "AB12-0099X" gives prefix "AB12-", number "0099" and
        /// suffix "X". Text without any digit doesn't match.
        /// </summary>
        private static string CODE_NO_REGULAR = @"^(?:[\D]*|[\S\s]*[\D]+)(?<no>[\d]+)(?:[\D]*)$";

        #endregion

        #region 方法

        /// <summary>
        /// 初始化一个新的 TxtCodeNo 类实例。
        /// </summary>
        public TxtCodeNo()
        {
            this.Regular = GetCodeRegular();
        }

        /// <summary>
        /// Subclasses may return another pattern, but it must define the group "no" or
        /// GetNextCodeNo returns null. It is called from the constructor, before derived
        /// constructors run.
        /// </summary>
        protected virtual string GetCodeRegular()
        {
            return CODE_NO_REGULAR;
        }

        /// <summary>
        /// 获取下一个递增编号。
        /// </summary>
        /// <param name="value">递增量。</param>
        /// <param name="clip">
        /// 是否剪切数值。
        /// </param>
        public string GetNextCodeNo(int value = 1, bool clip = false)
        {
            string codeFormat;
            decimal number;
            int length;
            if (this.GetMatchCodeNo(out codeFormat, out number, out length))
            {
                // Example: text "AB0099" with value 1 gives "AB0100".
                return GetNextCodeNo(codeFormat, number + value, length, clip);
            }
            // Returns null when the text is empty, the pattern lacks the "no" group, or the digits
            // don't parse as a decimal.
            return null;
        }

        private Boolean GetMatchCodeNo(out String codeFormat, out Decimal number, out Int32 length)
        {
            return GetMatchCodeNo(Text, Regular, out codeFormat, out number, out length);
        }

        private String GetNextCodeNo(String codeFormat, Decimal number, Int32 length, Boolean clip = false)
        {
            // A custom format made of length zeros pads the number to the old width; a result
            // longer than that width is kept whole.
            String codeNo = number.ToString(String.Empty.PadLeft(length, '0'));
            if (clip && codeNo.Length > length)
            {
                // With clip the leftmost digits are dropped: "9999" plus 1 gives "10000", which is
                // clipped to "0000". Without clip the code grows to "10000".
                codeNo = codeNo.Substring(codeNo.Length - length, length);
            }
            // Braces of the text itself were doubled in codeFormat, so only "{0}" is a placeholder.
            return String.Format(codeFormat, codeNo);
        }

        private static Boolean GetMatchCodeNo(String codeNo, String codeRegular, out String codeFormat, out Decimal number, out Int32 length)
        {
            codeFormat = codeNo;
            number = 0;
            length = 0;
            Boolean value = false;

            if (String.IsNullOrEmpty(codeNo) || String.IsNullOrEmpty(codeRegular) || !codeRegular.Contains("?<no>"))
            {
                return value;
            }

            Match match = Regex.Match(codeNo, codeRegular);
            if (match.Success)
            {
                StringBuilder builder = new StringBuilder();
                Group group = match.Groups["no"];
                if (group.Success)
                {
                    String string_no = group.Value;
                    if (Decimal.TryParse(string_no, out number))
                    {
                        value = true;
                        Int32 index = group.Index;
                        length = group.Length;
                        // Braces in the surrounding text are doubled so String.Format reads them
                        // as literal braces.
                        builder.Append(codeNo.Substring(0, index).Replace("{", "{{").Replace("}", "}}"));
                        builder.Append("{0}");
                        builder.Append(codeNo.Substring(index + length).Replace("{", "{{").Replace("}", "}}"));
                        codeFormat = builder.ToString();
                    }
                }
            }

            return value;
        }

        #endregion
    }
}
