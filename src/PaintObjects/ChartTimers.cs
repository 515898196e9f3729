using System;

namespace JalvaDor.PaintObjects
{
    public static class ChartTimers
    {
        /// <summary>
        /// Hidden maths of the logarithmic scale engine: a value rounded to <paramref name="digits"/> decimals.
        /// </summary>
        public static double Ⴀ(double value, int digits, char a, int b)
        {
            return Math.Round(value, digits);
        }
    }
}
