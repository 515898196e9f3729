namespace JalvaDor.Indicators
{
    public static class DetrendedPriceOscillator
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] ႭႨ = new byte[253];

        internal static byte[] KeyTable => ႭႨ;

        internal static byte[] ByteTable => ႭႨ;
    }
}
