/*
 * Builds a fixed, ordered list of WPF colors in its constructor. Most entries are hex strings
 * parsed by ColorConverter, mixed with named Colors values, and several transparent entries
 * repeat.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace JalvaDor {
    /// <summary>
    /// Color is a value type compared by channel values, so repeated entries equal each other and
    /// cannot be told apart by value.
    /// </summary>
    public class ColorCollection : List<Color> {
        public ColorCollection() {
            // ConvertFromString returns object, so each result is cast to Color; a malformed
            // string would make the constructor throw.
            Add((Color)ColorConverter.ConvertFromString("#000000"));
            Add((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            Add((Color)ColorConverter.ConvertFromString("#B0B0B0"));

            Add((Color)ColorConverter.ConvertFromString("#F9E666"));
            Add((Color)ColorConverter.ConvertFromString("#E06B23"));
            Add((Color)ColorConverter.ConvertFromString("#E5C0C0"));

            Add((Color)ColorConverter.ConvertFromString("#FEFCE2"));
            Add((Color)ColorConverter.ConvertFromString("#CA6C80"));
            Add(Colors.Transparent);
            Add((Color)ColorConverter.ConvertFromString("#C2F1EE"));

            Add((Color)ColorConverter.ConvertFromString("#FCE6C9"));
            Add((Color)ColorConverter.ConvertFromString("#FFC6CD"));
            Add((Color)ColorConverter.ConvertFromString("#CCEFF1"));
            Add(Colors.Transparent);
            // The eight-digit form is alpha, red, green, blue, so this entry has zero alpha. It is
            // not equal to Colors.Transparent, whose color channels are white.
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add(Colors.Transparent);
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));
            Add((Color)ColorConverter.ConvertFromString("#00000000"));

            // Named colors skip string parsing and cannot fail.
            Add(Colors.Yellow);

            Add((Color)ColorConverter.ConvertFromString("#D96C3D"));
        }
    }
}
