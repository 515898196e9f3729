using JalvaDor.CalculatingAlgorithms.Indicators;

namespace JalvaDor.Indicators
{
    public static class Constants
    {
        /// <summary>
        /// What stands between the values of a study's parameters in its name.
        /// </summary>
        public const string PARAMETERS_SEPARATOR = " ";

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
