namespace JalvaDor.Indicators
{
    public static class ElderThermometer
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] ႤႥ = new byte[470];

        internal static byte[] KeyTable => ႤႥ;

        internal static byte[] ByteTable => ႤႥ;
    }
}
