using System;

namespace JalvaDor
{
    public static class BindingCulture
    {
        /// <summary>
        /// Hidden maths of the logarithmic scale engine: <paramref name="x"/> raised to <paramref name="y"/>.
        /// </summary>
        public static double Ⴅ(double x, double y, int a, char b)
        {
            return Math.Pow(x, y);
        }
    }
}
