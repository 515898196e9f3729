namespace Labels
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its argument, never the hidden text.
    /// </summary>
    public static class LabelFormats
    {
        public static string GetString(int a)
        {
            return string.Concat("s", a);
        }

        public static string Lookup(int a)
        {
            return GetString(a);
        }
    }
}
