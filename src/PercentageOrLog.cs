/*
 * A percentage or logarithmic choice. Unknown (2) has no culture key.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum PercentageOrLog {
        [CultureEnum("OPTION_PERCENTAGE")]
        Percentage,
        [CultureEnum("OPTION_LOG")]
        Log,
        Unknown
    }
}
