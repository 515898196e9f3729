namespace Indicators
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its argument, never the hidden text.
    /// </summary>
    internal static class ResourceStrings
    {
        public static string Get(int a)
        {
            return string.Concat("s", a);
        }
    }
}
