/*
 * Holds one-letter string codes naming trading session indicator kinds; each value is a distinct
 * single character.
 */
namespace JalvaDor
{
    /// <summary>
    /// TradingSessionIndicator types
    /// </summary>
    public static class TradingSessionIndicatorType
    {
        public const string Normal = "N";
        public const string AfterHours = "H";
        public const string AfterMarket = "M";
        public const string FinalCall = "F";
    }
}
