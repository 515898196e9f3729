namespace JalvaDor
{
    /// <summary>
    /// Exchange constants
    /// </summary>
    public static class Exchanges
    {
        /// <summary>
        /// A const value is copied into every calling assembly, so changing it requires rebuilding
        /// them.
        /// </summary>
        public const string BovespaId = "1";
    }
}
