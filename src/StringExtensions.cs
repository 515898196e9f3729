namespace JalvaDor
{
    public static class StringExtensions
    {
        /// <summary>
        /// True for null, for the empty string and for a string made only of white-space
        /// characters.
        /// </summary>
        public static bool IsNullEmptyOrWhiteSpaces(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}
