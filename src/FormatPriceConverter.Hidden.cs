namespace JalvaDor
{
    public partial class FormatPriceConverter
    {
        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly int[] Ⴀ = new int[107];

        internal static int[] IntTable => Ⴀ;

        /// <summary>
        /// Hidden string 0: an opaque text made from its number, never the hidden text.
        /// </summary>
        public static string String0
        {
            get { return "s0"; }
        }

        /// <summary>
        /// Hidden string 1: an opaque text made from its number, never the hidden text.
        /// </summary>
        public static string String1
        {
            get { return "s1"; }
        }
    }
}
