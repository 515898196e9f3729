namespace StringResources
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its argument, never the hidden text.
    /// </summary>
    public static class StringLookup
    {
        public static string P3oGDq1uTd(int a)
        {
            return string.Concat("s", a);
        }
    }
}
