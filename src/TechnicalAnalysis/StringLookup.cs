namespace TechnicalAnalysis
{
    internal static class StringLookup
    {
        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its argument, never the hidden text.
        /// </summary>
        public static class ResourceLookup
        {
            public static string GetString(int a)
            {
                return string.Concat("s", a);
            }
        }
    }
}
