namespace JalvaDor.PriceStyles
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
    /// </summary>
    public static class Candles
    {
        public static string Ⴐ(int a, int b, long c)
        {
            return string.Concat("s", a, "_", b, "_", c);
        }

        public static string DecodeText(int a, int b, long c)
        {
            return Ⴐ(a, b, c);
        }

        public static string DecodeString(int a, int b, long c)
        {
            return Ⴐ(a, b, c);
        }

        public static string DecryptString(int a, int b, long c)
        {
            return Ⴐ(a, b, c);
        }
    }
}
