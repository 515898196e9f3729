namespace JalvaDor.Commands
{
    public partial class NoGapsViewModeCommand
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly char[] ႭႭ = new char[289];

        internal static char[] KeyTable => ႭႭ;

        internal static char[] CharTable => ႭႭ;
    }
}
