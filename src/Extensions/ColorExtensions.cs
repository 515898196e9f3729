global using ColorExtensions = JalvaDor.Extensions.ColorExtensions;

namespace JalvaDor.Extensions
{
    /// <summary>
    /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
    /// </summary>
    public static class ColorExtensions
    {
        /// <summary>
        /// Ignores seed and returns "s" + a + "_" + b + "_" + c; a = 1, b = 2, c = 3 gives
        /// "s1_2_3". Equal numbers always give equal text.
        /// </summary>
        public static string Ⴈ(object seed, int a, int b, int c)
        {
            return string.Concat("s", a, "_", b, "_", c);
        }

        /// <summary>
        /// This and the three aliases below only forward to Ⴈ, so all of them give the same text.
        /// </summary>
        public static string DecodeText(object seed, int a, int b, int c)
        {
            return Ⴈ(seed, a, b, c);
        }

        public static string DecodeString(object seed, int a, int b, int c)
        {
            return Ⴈ(seed, a, b, c);
        }

        public static string DecryptString(object seed, int a, int b, int c)
        {
            return Ⴈ(seed, a, b, c);
        }

        public static string GetString(object seed, int a, int b, int c)
        {
            return Ⴈ(seed, a, b, c);
        }
    }
}

namespace JalvaDor.Ⴂ
{
    public static class ColorExtensions
    {
        /// <summary>
        /// Forwards to the Ⴈ above, so both namespaces give the same text.
        /// </summary>
        public static string Ⴈ(object seed, int a, int b, int c)
        {
            return JalvaDor.Extensions.ColorExtensions.Ⴈ(seed, a, b, c);
        }
    }
}
