using JalvaDor.CalculatingAlgorithms.Indicators;

namespace JalvaDor
{
    public partial class FormulaDivision
    {
        public class Ⴍ
        {
            /// <summary>
            /// Null until something assigns it.
            /// </summary>
            public BollingerBands Ⴅ;
        }
    }
}
