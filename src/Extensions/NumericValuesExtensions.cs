/*
 * Numeric helpers for doubles and decimals. They read the scale (the count of fractional digits)
 * stored in a decimal, count integer digits, round up or down at a given precision, and snap
 * values onto the fixed steps 0.1, 0.2, 0.25, 0.4, 0.5, 0.6, 0.75, 0.8 and 1. RoundScaleUp and
 * RoundScaleDown combine GetLength with the step tables to snap a value to a step of its order of
 * magnitude. RoundDecimalUp and RoundDecimalDown first round with RoundUp or RoundDown, then snap
 * the fractional part to those steps. double.MinValue serves as a no-value marker, checked by
 * HasValue.
 */
using JalvaDor.Framework.Extensions;
using System;
using System.Text;

namespace JalvaDor.Extensions
{
    public static class NumericValuesExtensions
    {
        /// <summary>
        /// Estimates the number of decimal digits in a decimal value.
        /// </summary>
        public static int GetDecimalDigits(this double d)
        {
            // Casting to decimal throws OverflowException for NaN, infinities or values outside
            // the decimal range.
            var decimalValue = ((decimal)d);
            var scale = decimal.GetBits(decimalValue)[3];
            var scaleInBytes = BitConverter.GetBytes(scale);

            // Element 3 of GetBits keeps the scale in bits 16 to 23; on a little-endian machine
            // that is byte 2 of the array, so 1.25 gives 2.
            return scaleInBytes[2];
        }

        public static int GetDecimalLength(this double value)
        {
            return GetDecimalLength(Convert.ToDecimal(value));
        }

        public static int GetDecimalLength(this decimal value)
        {
            // Masks bits 16 to 23 of the flags word and shifts them down; a decimal keeps trailing
            // zeros in its scale, so 3.140m gives 3.
            var scale = (decimal.GetBits(value)[3] & 0x00ff0000) >> 16;
            return scale;
        }

        public static int GetLength(this decimal value)
        {
            return GetLength(Convert.ToDouble(value));
        }

        public static int GetLength(this double value)
        {
            // Zero is handled first because Log10(0) is negative infinity.
            if (0 == value)
                return 1;

            if (HasValue(value))
            {
                if (value < 0)
                {
                    value = value * -1;
                }

                // Counts digits before the point: 12456 gives Floor(4.095) + 1 = 5. Magnitudes
                // below 1 give 0 or less, e.g. 0.5 gives 0 and 0.05 gives -1.
                return (int)Math.Floor(Math.Log10(value)) + 1;
            }
            else
            {
                // double.MinValue, the no-value marker, counts as one digit.
                return 1;
            }
        }

        /// <summary>
        /// Checks if the double value is not double.MinValue.
        /// It can also work with long values.
        /// </summary>
        public static bool HasValue(this double d)
        {
            return d != double.MinValue;
        }
        public static bool HasValue(this long d)
        {
            // long.MinValue plays the same no-value role for longs.
            return d != long.MinValue;
        }

        public static bool IsGreaterThan(this double value, double other)
        {
            return value > other;
        }

        public static bool IsLessThan(this double value, double other)
        {
            return value < other;
        }

        /// <summary>
        /// Rounds down a double value
        /// </summary>
        /// <param name="decimals">Rounds a double value to a specified number of fractional digits</param>
        public static double RoundDecimalDown(this double value, int decimals)
        {
            if (decimals < 0)
            {
                decimals = 0;
            }

            // Rounding first fixes the precision; the rest only snaps the fractional part, and
            // only for two or more decimals and magnitudes of at least 1.
            value = RoundDown(value, decimals);

            if (decimals <= 1 || (value > -1 && value < 1))
            {
                return value;
            }

            var integerpart = Math.Truncate(value);
            var fraction = value - integerpart;
            double decimalpart;

            // For three or more decimals the fraction is scaled to an integer of that many digits,
            // divided by 100 and snapped by a recursive call with two decimals. Example: 3.14159
            // with 3 decimals rounds down to 3.141; the fraction, about 0.141, becomes about 141,
            // then 1.41. That snaps to 1.4, giving 0.14 and a result of 3.14.
            if (decimals > 2)
            {
                var n = Math.Pow(10, decimals);
                var dblEpsilon = Math.Abs(fraction) * n;
                dblEpsilon = RoundDecimalDown(dblEpsilon / 100, 2);
                decimalpart = dblEpsilon * 100 / n;
            }
            else
            {
                // With two decimals the fraction's magnitude snaps straight to a step: 3.47 keeps
                // 3 and snaps about 0.47 down to 0.4, giving 3.4.
                decimalpart = RoundLogBaseDown(Math.Abs(fraction));
            }

            // The fraction is negative for negative values; its magnitude was snapped, so the sign
            // is restored before the integer part is added back.
            if (fraction < 0)
            {
                decimalpart = decimalpart * -1;
            }

            return integerpart + decimalpart;
        }

        public static double RoundDecimalUp(this double value, int decimals)
        {
            if (decimals < 0)
            {
                decimals = 0;
            }

            // Mirrors RoundDecimalDown with RoundUp and the upward step table: 3.47 with 2
            // decimals snaps about 0.47 up to 0.5, giving 3.5.
            value = RoundUp(value, decimals);

            if (decimals <= 1 || (value > -1 && value < 1))
            {
                return value;
            }

            var integerpart = Math.Truncate(value);
            var fraction = value - integerpart;
            double decimalpart;

            if (decimals > 2)
            {
                var n = Math.Pow(10, decimals);
                var dblEpsilon = Math.Abs(fraction) * n;
                dblEpsilon = RoundDecimalUp(dblEpsilon / 100, 2);
                decimalpart = dblEpsilon * 100 / n;
            }
            else
            {
                decimalpart = RoundLogBaseUp(Math.Abs(fraction));
            }

            if (fraction < 0)
            {
                decimalpart = decimalpart * -1;
            }

            return integerpart + decimalpart;
        }

        public static double RoundLogBaseUp(this double logBase)
        {
            // Returns the smallest step not below the input; zero or negative gives 0, and
            // anything above 0.8, including values above 1, gives 1.0.
            if (logBase <= 0)
                return 0.0;
            else if (logBase <= 0.1)
                return 0.1;
            else if (logBase <= 0.2)
                return 0.2;
            else if (logBase <= 0.25)
                return 0.25;
            else if (logBase <= 0.4)
                return 0.4;
            else if (logBase <= 0.5)
                return 0.5;
            else if (logBase <= 0.6)
                return 0.6;
            else if (logBase <= 0.75)
                return 0.75;
            else if (logBase <= 0.8)
                return 0.8;
            else return 1.0;
        }

        public static double RoundLogBaseDown(this double logBase)
        {
            // Returns the largest step not above the input; anything below 0.1, negatives
            // included, gives 0, and anything from 0.8 up, even above 1, gives 0.8.
            if (logBase < 0.1)
                return 0.0;
            else if (logBase < 0.2)
                return 0.1;
            else if (logBase < 0.25)
                return 0.2;
            else if (logBase < 0.4)
                return 0.25;
            else if (logBase < 0.5)
                return 0.4;
            else if (logBase < 0.6)
                return 0.5;
            else if (logBase < 0.75)
                return 0.6;
            else if (logBase < 0.8)
                return 0.75;
            else return 0.8;
        }

        /// <summary>
        /// If the value is 12456 returns up to 20000
        /// </summary>
        public static double RoundScaleUp(this double value)
        {
            var length = value.GetLength();
            var logScale = Math.Pow(10, length);
            // Dividing by 10 to the digit count puts the value below 1: 12456 / 100000 = 0.12456,
            // which snaps up to 0.2, giving 20000. Negative inputs hit the first branch of the
            // table and yield 0.
            value = value / (logScale);
            value = value.RoundLogBaseUp();

            return value * logScale;
        }

        /// <summary>
        /// If the value is 12456 returns down to 10000
        /// </summary>
        public static double RoundScaleDown(this double value)
        {
            var length = value.GetLength();
            var logScale = Math.Pow(10, length);
            // Same scaling as RoundScaleUp; 0.12456 snaps down to 0.1, giving 10000, and negative
            // inputs also yield 0.
            value = value / (logScale);
            value = value.RoundLogBaseDown();

            return value * logScale;
        }


        public static double RoundUp(this double value, int decimals = 0)
        {
            var n = Math.Pow(10, decimals);
            var scaled = Math.Round(value * n);
            // If scaled divided back equals the input, the value already fits the precision and
            // the product only drifted in binary. For example, 0.07 * 100 is 7.000000000000001,
            // which Ceiling would make 8, but 7 / 100 equals 0.07, so 7 is kept. Otherwise Ceiling
            // moves up, so 1.151 with 2 decimals gives 116 and then 1.16.
            value = scaled / n == value ? scaled : Math.Ceiling(value * n);
            
            // The final Math.Round trims binary noise left by the division.
            return Math.Round(value / n, decimals);
        }

        public static double Round(this double value)
        {
            // Halves go toward positive infinity, 2.5 to 3 and -2.5 to -2, unlike Math.Round's
            // default of rounding to even, which gives 2 for 2.5.
            return Math.Floor(value + 0.5);
        }

        public static double RoundDown(this double value, int decimals = 0)
        {
            var n = Math.Pow(10, decimals);
            var scaled = Math.Round(value * n);
            // 1.15 * 100 is 114.99999999999999, which Floor would make 114; the equality check
            // keeps 115 instead. Inexact inputs floor, so 1.156 with 2 decimals gives 115 and then
            // 1.15.
            value = scaled / n == value ? scaled : Math.Floor(value * n);

            return Math.Round(value / n, decimals);
        }

        public static double Invert(this double value)
        {
            return value * -1;
        }

        /// <summary>
        /// Whether the value lies from <paramref name="min"/> to <paramref name="max"/>, both included.
        /// </summary>
        public static bool Between(this double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] ႥႰ = new byte[525];

        /// <summary>
        /// Returns the same array instance, so writes through either name are shared.
        /// </summary>
        internal static byte[] IntTable => ႥႰ;
    }
}
