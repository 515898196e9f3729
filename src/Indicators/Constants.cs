using JalvaDor.CalculatingAlgorithms.Indicators;

namespace JalvaDor.Indicators
{
    public static class Constants
    {
        /// <summary>
        /// Hidden nested type: the calculation state of <see cref="ChoppinessIndex"/>.
        /// </summary>
        public sealed class Ⴓ
        {
            public int atd;
            public TrueRange Ⴈ;
        }
    }
}
