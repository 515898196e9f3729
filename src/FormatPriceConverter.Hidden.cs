namespace JalvaDor
{
    public partial class FormatPriceConverter
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly int[] Ⴀ = new int[107];

        internal static int[] IntTable => Ⴀ;
    }
}
