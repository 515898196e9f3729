namespace JalvaDor.Commands
{
    public partial class ShowHideTableValuesCommand
    {
        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Ⴍ(int a, object unused, int b)
        {
            return string.Concat("s", a, "_", b);
        }

        public static string DecodeText(int a, object unused, int b)
        {
            return Ⴍ(a, unused, b);
        }

        public static string DecodeString(int a, object unused, int b)
        {
            return Ⴍ(a, unused, b);
        }

        public static string DecryptString(int a, object unused, int b)
        {
            return Ⴍ(a, unused, b);
        }
    }
}
