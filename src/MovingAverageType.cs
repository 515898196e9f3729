/*
 * Moving-average kinds valued 0 to 5 with None first, so default(MovingAverageType) is None. Each
 * value maps to a culture key, and the order matches SmootheningType.
 */
using System.ComponentModel;
namespace JalvaDor {
    /// <summary>
    /// Tipos de medias móviles.
    /// </summary>
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum MovingAverageType {
        [CultureEnum("NONE")]
        None,
        [CultureEnum("SIMPLE")]
        Simple,
        [CultureEnum("WEIGHTED")]
        Weighted,
        [CultureEnum("DAMPED")]
        Damped,
        [CultureEnum("EXPONENTIAL")]
        Exponential,
        [CultureEnum("TRIANGULAR")]
        Triangular
    }
}
