namespace JalvaDor.PaintObjects
{
    public partial class ExtendableCanvas
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] ႥႤ = new byte[456];

        internal static byte[] KeyTable => ႥႤ;

        internal static byte[] ByteTable => ႥႤ;
    }
}
