namespace JalvaDor
{
    public partial class NumericalRangeControl
    {
        /// <summary>
        /// Hidden-string accessor: returns an opaque text made from its arguments, never the hidden text.
        /// </summary>
        public static string Ⴈ(int a, int b)
        {
            return string.Concat("s", a, "_", b);
        }
    }
}
