namespace JalvaDor.PriceStyles
{
    public static class Linear
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly char[] ႤႼ = new char[189];

        internal static char[] KeyTable => ႤႼ;

        internal static char[] CharTable => ႤႼ;
    }
}
