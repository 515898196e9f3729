namespace JalvaDor.Commands
{
    public partial class TemplateMenuCommand
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] Ⴐ = new byte[337];

        internal static byte[] KeyTable => Ⴐ;

        internal static byte[] ByteTable => Ⴐ;
    }
}
