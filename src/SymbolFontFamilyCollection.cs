/*
 * Holds WPF FontFamily objects; the constructor adds five symbol font names, so each new instance
 * starts with the same entries.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;
using System.Collections.Generic;

namespace JalvaDor
{
    public class SymbolFontFamilyCollection : List<FontFamily>
    {
        public SymbolFontFamilyCollection()
        {
            // Add order sets each index: Wingdings is at 0 and Symbol at 4.
            Add(new FontFamily("Wingdings"));
            Add(new FontFamily("Wingdings 2"));
            Add(new FontFamily("Wingdings 3"));
            Add(new FontFamily("Marlett"));
            Add(new FontFamily("Symbol"));
        }
    }
}
