/*
 * Flags where Normal is 0, so Bold|Italic gives 3 and Normal adds no bit.
 */
using System;
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    [Flags]
    public enum TextStyle {
        Normal,
        Bold = 0x1,
        Italic = 0x2,
        Underline = 0x4
    }
}
