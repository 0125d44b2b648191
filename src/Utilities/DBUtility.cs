/*
 * Escapes text for use inside a quoted SQL Server LIKE pattern.
 */
using System.Text;

namespace Brisalin.Utilities
{
    public static class DBUtility
    {
        /// <summary>
        /// LIKE 的安全文本：通配符和方括号放入方括号中按字面匹配，单引号重复。
        /// </summary>
        public static string GetMSSqlSafeLike(string text)
        {
            // Null and empty input come back unchanged.
            if (string.IsNullOrEmpty(text))
                return text;
            var safe = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    // Each of these characters is wrapped in brackets so it matches literally: 50%
                    // becomes 50[%].
                    case '%':
                    case '*':
                    case '[':
                    case ']':
                        safe.Append('[').Append(c).Append(']');
                        break;
                    // A single quote is doubled for the string literal: it's becomes it''s.
                    case '\'':
                        safe.Append("''");
                        break;
                    default:
                        safe.Append(c);
                        break;
                }
            }
            return safe.ToString();
        }
    }
}
