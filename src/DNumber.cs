/*
 * A precision pair for numeric input, X integer digits and Y decimal digits, with value equality
 * and a designer type converter.
 */
using System;
using System.ComponentModel;

namespace Brisalin.WinForm.Controls
{
    /// <summary>
    /// 数字的精度：X 为整数位的有效位数，Y 为小数位的有效位数
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DNumberConverter))]
    public struct DNumber
    {
        /// <summary>
        /// Has zero digits on both sides, so its ToDecimal is 0.
        /// </summary>
        public static readonly DNumber Empty = new DNumber();

        private int _x;
        private int _y;

        public DNumber(int x, int y)
        {
            _x = x;
            _y = y;
        }

        public int X { get { return _x; } set { _x = value; } }

        public int Y { get { return _y; } set { _y = value; } }

        /// <summary>
        /// 精度允许的最大值，如 X = 3, Y = 2 为 999.99。
        /// </summary>
        public decimal ToDecimal()
        {
            // Builds X nines, then adds a nine in each of Y decimal places; for X = 2, Y = 1 it
            // gives 9, 99, then 99 + 0.9 = 99.9.
            decimal value = 0;
            for (int i = 0; i < _x; i++)
                value = value * 10 + 9;
            decimal point = 1;
            for (int i = 0; i < _y; i++)
            {
                point /= 10;
                value += point * 9;
            }
            return value;
        }

        public static bool operator ==(DNumber left, DNumber right)
        {
            return left._x == right._x && left._y == right._y;
        }

        public static bool operator !=(DNumber left, DNumber right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is DNumber && this == (DNumber)obj;
        }

        public override int GetHashCode()
        {
            // Shifting Y by 16 bits keeps (1, 2) and (2, 1) from hashing alike, as they would with
            // a plain XOR.
            return _x ^ (_y << 16);
        }
    }
}
