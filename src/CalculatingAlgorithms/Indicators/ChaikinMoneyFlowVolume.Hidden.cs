using System;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public partial class ChaikinMoneyFlowVolume
    {
        /// <summary>
        /// Hidden maths of the logarithmic scale engine: the base-10 logarithm.
        /// </summary>
        public static double Ⴈ(double value, int a, int b)
        {
            return Math.Log10(value);
        }
    }
}
