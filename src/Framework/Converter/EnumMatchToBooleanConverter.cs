using System;

namespace JalvaDor.Framework.Converter
{
    /// <summary>
    /// Hidden maths helper: the natural logarithm.
    /// </summary>
    public static class EnumMatchToBooleanConverter
    {
        public static double Ⴀ(double value, int a, int b)
        {
            return Math.Log(value);
        }
    }
}
