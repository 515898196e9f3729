/*
 * Builds a FontFamily from a name, but returns the given default, or null when none is passed, if
 * the name is null or empty.
 */
using System.Windows.Media;

namespace JalvaDor.Factory
{
    public static class FontFamilyFactory
    {
        public static FontFamily TryCreate(string fontFamilyName, FontFamily defaultFontFamily = null)
        {
            if (string.IsNullOrEmpty(fontFamilyName))
            {
                return defaultFontFamily;
            }

            return new FontFamily(fontFamilyName);
        }
    }
}
