namespace JalvaDor.Markers
{
    public partial class MarkerCollection
    {
        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Ⴍ(object seed, int a, int b, int c)
        {
            return string.Concat("s", a, "_", b, "_", c);
        }

        public static string DecodeText(object seed, int a, int b, int c)
        {
            return Ⴍ(seed, a, b, c);
        }

        public static string DecodeString(object seed, int a, int b, int c)
        {
            return Ⴍ(seed, a, b, c);
        }

        public static string DecryptString(object seed, int a, int b, int c)
        {
            return Ⴍ(seed, a, b, c);
        }
    }
}
