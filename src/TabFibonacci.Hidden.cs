namespace JalvaDor
{
    public partial class TabFibonacci
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly char[] ႨႷ = new char[547];

        internal static char[] KeyTable => ႨႷ;

        internal static char[] CharTable => ႨႷ;
    }
}
