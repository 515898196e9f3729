namespace JalvaDor.Indicators
{
    public static class StandardDeviation
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] ႥႠ = new byte[274];

        internal static byte[] KeyTable => ႥႠ;

        internal static byte[] ByteTable => ႥႠ;
    }
}
