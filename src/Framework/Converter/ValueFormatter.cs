using System;

namespace JalvaDor.Framework.Converter
{
    public static class ValueFormatter
    {
        /// <summary>
        /// The value without its fraction, as a whole number of pixels.
        /// </summary>
        public static double PointLessDoubleForChart(double value)
        {
            return Math.Truncate(value);
        }

        /// <summary>
        /// The start of the range that holds both values: the lower one.
        /// </summary>
        public static double StartPrecisionModifier(double value, double reference)
        {
            return Math.Min(value, reference);
        }
    }
}
