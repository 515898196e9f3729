/*
 * Ways to show momentum: percentage, difference or ROC. The first two reuse the OPTION_PERCENTAGE
 * and OPTION_DIFERENCE keys.
 */
using System.ComponentModel;
namespace JalvaDor.Indicators {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum MomentumExibitionMethod {
        [CultureEnum("OPTION_PERCENTAGE")]
        Percentage,
        [CultureEnum("OPTION_DIFERENCE")]
        Diference,
        [CultureEnum("OPTION_ROC")]
        ROC
    }
}
