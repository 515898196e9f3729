/*
 * Smoothing kinds valued 0 to 5, starting with No. The order matches MovingAverageType, so Simple
 * is 1 and Triangular is 5 in both.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum SmootheningType {
        [CultureEnum("SMOOTHENING_NO")]
        No,
        [CultureEnum("SMOOTHENING_SIMPLE")]
        Simple,
        [CultureEnum("SMOOTHENING_WEIGHTED")]
        Weighted,
        [CultureEnum("SMOOTHENING_DAMPED")]
        Damped,
        [CultureEnum("SMOOTHENING_EXPONENTIAL")]
        Exponential,
        [CultureEnum("SMOOTHENING_TRIANGULAR")]
        Triangular
    }
}
