namespace StringResources
{
    /// <summary>
    /// Hidden-string accessor. It decodes nothing: it gives an opaque text made from its argument,
    /// so distinct ids stay distinct.
    /// </summary>
    internal static class StringLookup
    {
        public static string P3oGDq1uTd(int id)
        {
            return "#" + id.ToString("x");
        }

        internal static class ResourceLookup
        {
            public static string GetString(int id)
            {
                return P3oGDq1uTd(id);
            }
        }
    }
}
