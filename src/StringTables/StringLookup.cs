namespace StringTables
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its argument, never the hidden text.
    /// </summary>
    public static class StringLookup
    {
        public static string GetString(int a)
        {
            return string.Concat("s", a);
        }
    }
}
