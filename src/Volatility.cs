/*
 * Volatility basis of true range or trading range. Unknown (2) has no culture key.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum Volatility {
        [CultureEnum("VOLATILITY_TRUERANGE")]
        TrueRange,
        [CultureEnum("VOLATILITY_TRADINGRANGE")]
        TradingRange,
        Unknown
    }
}
