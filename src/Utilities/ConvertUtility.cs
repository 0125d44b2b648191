/*
 * Spells a money amount in Chinese capital numerals. It walks the integer digits from left to
 * right with digit and group units, then adds jiao and fen for the two decimal places.
 */
using System;
using System.Text;

namespace Brisalin.Utilities
{
    public static class ConvertUtility
    {
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] DigitUnits = { "", "拾", "佰", "仟" };
        private static readonly string[] GroupUnits = { "", "万", "亿", "万亿" };

        /// <summary>
        /// 金额的大写文字，如 1234.56 为 壹仟贰佰叁拾肆元伍角陆分（按分四舍五入）。
        /// </summary>
        public static string GetAmoutInWords(decimal amount)
        {
            var words = new StringBuilder();
            if (amount < 0)
            {
                words.Append("负");
                amount = -amount;
            }
            // Rounds half away from zero to whole cents, so 0.125 becomes 0.13.
            amount = Math.Round(amount, 2, MidpointRounding.AwayFromZero);
            decimal integer = Math.Truncate(amount);
            int cents = (int)((amount - integer) * 100);

            string digits = integer.ToString("0");
            if (integer > 0)
            {
                bool zero = false;
                for (int i = 0; i < digits.Length; i++)
                {
                    // position counts digits from the right; position % 4 picks the unit within a
                    // group of four.
                    int position = digits.Length - 1 - i;
                    int digit = digits[i] - '0';
                    if (digit == 0)
                    {
                        zero = true;
                    }
                    else
                    {
                        // A run of zeros becomes a single zero digit, written only before the next
                        // nonzero digit: 1005 gives 壹仟, skips two zeros, then gives 零伍 and 元.
                        if (zero)
                            words.Append(Digits[0]);
                        zero = false;
                        words.Append(Digits[digit]).Append(DigitUnits[position % 4]);
                    }
                    // A group with any digit takes its unit (万, 亿).
                    if (position % 4 == 0 && position > 0 && digits.Substring(Math.Max(0, i - 3), Math.Min(4, i + 1)).TrimStart('0').Length > 0)
                        words.Append(GroupUnits[Math.Min(position / 4, GroupUnits.Length - 1)]);
                }
                words.Append("元");
            }

            // With no cents the text ends in 整, and 0, or an amount under half a cent, gives 零元整.
            if (cents == 0)
            {
                if (integer == 0)
                    words.Append("零元");
                return words.Append("整").ToString();
            }
            int jiao = cents / 10, fen = cents % 10;
            // Zero jiao after a whole part writes a zero digit, so 1.05 gives 壹元零伍分.
            if (jiao > 0)
                words.Append(Digits[jiao]).Append("角");
            else if (integer > 0)
                words.Append(Digits[0]);
            // Zero fen ends the text with 整, so 1.50 gives 壹元伍角整.
            if (fen > 0)
                words.Append(Digits[fen]).Append("分");
            else
                words.Append("整");
            return words.ToString();
        }
    }
}
