namespace JalvaDor.Framework
{
    /// <summary>
    /// Builds the texts of the studies' labels.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text followed by <paramref name="first"/> and <paramref name="second"/>, as a label
        /// and its parameters ("Bull Power" "(" "13").
        /// </summary>
        public static string Format2(this string text, string first, string second)
        {
            return string.Concat(text, first, second);
        }
    }
}
