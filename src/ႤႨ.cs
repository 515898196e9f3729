namespace JalvaDor
{
    /// <summary>
    /// Hidden-string accessors: each returns an opaque text made from its argument, never the hidden text.
    /// </summary>
    public static class ႤႨ
    {
        public static class Ⴍ
        {
            public static string Ⴗ(int a)
            {
                return string.Concat("s", a);
            }
        }

        public static class Ⴅ
        {
            public static string Ⴗ(int a)
            {
                return string.Concat("s", a);
            }
        }
    }
}
