using System.Globalization;

namespace JalvaDor
{
    public static partial class Utils
    {
        /// <summary>
        /// The decimal separator of the current culture, the one double.Parse expects.
        /// </summary>
        public static string NumberDecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }
    }
}
