using System;

namespace JalvaDor
{
    public partial class TabInputText
    {
        /// <summary>
        /// Hidden maths of the logarithmic scale engine: a height rounded down to whole pixels.
        /// </summary>
        public static double Ⴍ(double value, int a, int b)
        {
            return Math.Floor(value);
        }
    }
}
