namespace JalvaDor.Commands
{
    public partial class ResetZoomCommand
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] Ⴄ = new byte[246];

        internal static byte[] KeyTable => Ⴄ;

        internal static byte[] ByteTable => Ⴄ;
    }
}
