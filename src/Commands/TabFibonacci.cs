namespace JalvaDor.Commands
{
    public static class TabFibonacci
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly char[] ႨႷ = new char[514];
    }
}
