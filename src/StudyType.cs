/*
 * Drawing tools with explicit values from 0 to 21, in declaration order. Every tool except
 * IntervalSelection and Unknown has a CultureEnum key for its display name.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum StudyType {
        [CultureEnum("MENU_DRAWING_ELLIPSE")]
        Ellipse = 0,
        [CultureEnum("MENU_DRAWING_RECTANGLE")]
        Rectangle = 1,
        [CultureEnum("MENU_DRAWING_TREND_LINE")]
        TrendLine = 2,
        [CultureEnum("MENU_DRAWING_TREND_LINE_CROSS")]
        TrendLineCross = 3,
        [CultureEnum("MENU_DRAWING_TREND_LINE_RIGHT")]
        TrendLineRight = 4,
        [CultureEnum("MENU_DRAWING_TREND_LINE_HORIZONTAL")]
        TrendLineHorizontal = 5,
        [CultureEnum("MENU_DRAWING_TREND_LINE_VERTICAL")]
        TrendLineVertical = 6,
        [CultureEnum("MENU_DRAWING_FIBONACCI_RETRACEMENTS")]
        Fibonacci = 7,
        [CultureEnum("MENU_DRAWING_FIBONACCI_RECURSIVE")]
        FibonacciRecursive = 8,
        [CultureEnum("MENU_DRAWING_FIBONACCI_TIME")]
        FibonacciTime = 9,
        [CultureEnum("MENU_DRAWING_FIBONACCI_FAN")]
        FibonacciFan = 10,
        [CultureEnum("MENU_DRAWING_INPUT_TEXT")]
        InputText = 11,
        [CultureEnum("MENU_DRAWING_INPUT_SYMBOL")]
        InputSymbol = 12,
        [CultureEnum("MENU_DRAWING_VARIOMETER")]
        Variometer = 13,
        [CultureEnum("MENU_DRAWING_SPEED_LINES")]
        SpeedLines = 14,
        [CultureEnum("MENU_DRAWING_GANN_FAN")]
        GannFan = 15,
        /// <summary>
        /// The key for VariationZone names a show/hide menu entry, not a MENU_DRAWING one like its
        /// neighbours.
        /// </summary>
        [CultureEnum("MENU_SHOW_HIDE_VARIATION_ZONE")]
        VariationZone = 16,
        [CultureEnum("MENU_DRAWING_TREND_CHANNEL")]
        Channel = 17,
        [CultureEnum("MENU_DRAWING_FIBONACCI_CHANNEL")]
        FibonacciChannel = 18,
        /// <summary>
        /// IntervalSelection (19) has no culture key, although the values on either side of it do.
        /// </summary>
        IntervalSelection = 19,
        [CultureEnum("MENU_DRAWING_RULER")]
        Ruler = 20,
        /// <summary>
        /// Unknown is the last value, 21, and also has no culture key.
        /// </summary>
        Unknown = 21
    }
}
