/*
 * Each named width equals the number in its name, from W1 = 1 to W5 = 5, so a cast to int gives
 * that number. Auto is 0.
 */
using System.ComponentModel;
namespace JalvaDor {
    /// <summary>
    /// Representa los posibles ancho de líneas de figuras.
    /// </summary>
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum LineWidthEnum : int {
        [CultureEnum("LINE_WIDTH_AUTO")]
        Auto = 0,
        [CultureEnum("LINE_WIDTH_1")]
        W1 = 1,
        [CultureEnum("LINE_WIDTH_2")]
        W2 = 2,
        [CultureEnum("LINE_WIDTH_3")]
        W3 = 3,
        [CultureEnum("LINE_WIDTH_4")]
        W4 = 4,
        [CultureEnum("LINE_WIDTH_5")]
        W5 = 5,
    }
}
