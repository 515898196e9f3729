namespace JalvaDor.LineStudies
{
    public partial class ChartVirtualPoint
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] ႤႳ = new byte[240];

        internal static byte[] KeyTable => ႤႳ;

        internal static byte[] ByteTable => ႤႳ;
    }
}
