namespace JalvaDor.Commands
{
    public partial class RelatedNewsMenuCommand
    {
        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Ⴀ(int a, int b, long c, int d)
        {
            return string.Concat("s", a, "_", b, "_", c, "_", d);
        }

        public static string DecodeText(int a, int b, long c, int d)
        {
            return Ⴀ(a, b, c, d);
        }

        public static string DecodeString(int a, int b, long c, int d)
        {
            return Ⴀ(a, b, c, d);
        }

        public static string DecryptString(int a, int b, long c, int d)
        {
            return Ⴀ(a, b, c, d);
        }

        /// <summary>
        /// Hidden string 4: an opaque text made from its number, never the hidden text.
        /// </summary>
        public static string String4
        {
            get { return "s4"; }
        }
    }
}
