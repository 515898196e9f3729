/*
 * Declares chart option enums whose members carry string keys through CultureEnum and
 * CultureShortName attributes, with Description holding a literal symbol on some members. Each
 * enum names CultureEnumConverter as its TypeConverter, so code that converts these values through
 * the component model uses that converter instead of the default enum converter.
 */
using System.ComponentModel;

namespace JalvaDor
{
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum ApplyOver
    {
        /// <summary>
        /// The six price sources carry both a full and a short key; the moving-average kinds below
        /// carry only a full key, and Unknown carries none.
        /// </summary>
        [CultureShortName("CLOSE_SHORT")]
        [CultureEnum("SERIES_TYPE_OHLC_CLOSE")]
        Close,
        [CultureEnum("SERIES_TYPE_OHLC_TYPICAL_PRICE")]
        [CultureShortName("TYPICAL_PRICE_SHORT")]
        TypicalPrice,
        [CultureShortName("WEIGHTED_CLOSE_SHORT")]
        [CultureEnum("SERIES_TYPE_OHLC_WEIGHTED_CLOSE")]
        WeightedClose,
        [CultureEnum("SERIES_TYPE_OHLC_OPEN")]
        [CultureShortName("OPEN_SHORT")]
        Open,
        [CultureShortName("HIGH_SHORT")]
        [CultureEnum("SERIES_TYPE_OHLC_HIGH")]
        High,
        [CultureEnum("SERIES_TYPE_OHLC_LOW")]
        [CultureShortName("LOW_SHORT")]
        Low,
        [CultureEnum("MM_SIMPLE")]
        Simple,
        [CultureEnum("MM_WEIGHTED")]
        Weighted,
        [CultureEnum("MM_DAMPED")]
        Damped,
        [CultureEnum("MM_EXPONENTIAL")]
        Exponential,
        [CultureEnum("MM_TRIANGULAR")]
        Triangular,
        Unknown,
    }

    [TypeConverter(typeof(CultureEnumConverter))]
    public enum BarReference
    {
        /// <summary>
        /// Explicit numbers fix each member's integer, so reordering members keeps the values 0 to
        /// 2.
        /// </summary>
        [CultureEnum("BAR_REFERENCE_NORMAL")]
        Normal = 0,
        [CultureEnum("BAR_REFERENCE_PROPORTIONAL")]
        Proportional = 1,
        [CultureEnum("BAR_REFERENCE_MAGNETIC")]
        Magnetic = 2
    }

    [TypeConverter(typeof(CultureEnumConverter))]
    public enum BetaCorrelationCalcType
    {
        /// <summary>
        /// Descriptions hold the Greek symbols β for Beta and ρ for Correlation.
        /// </summary>
        [CultureEnum("CALC_TYPE_BETA")]
        [Description("β")]
        Beta,
        [Description("ρ")]
        [CultureEnum("CALC_TYPE_CORRELATION")]
        Correlation
    }

    [TypeConverter(typeof(CultureEnumConverter))]
    public enum CalculationType
    {
        [CultureEnum("SERIES_TYPE_OHLC_DAMPED")]
        Damped,
        [CultureEnum("SERIES_TYPE_OHLC_CUTLER")]
        Cutler
    }


    [TypeConverter(typeof(CultureEnumConverter))]
    public enum CrossPosition
    {
        /// <summary>
        /// Values 0 to 3 are pinned explicitly, independent of declaration order.
        /// </summary>
        [CultureEnum("CROSS_POSITION_TOP_LEFT")]
        TopLeft = 0,
        [CultureEnum("CROSS_POSITION_TOP_RIGHT")]
        TopRight = 1,
        [CultureEnum("CROSS_POSITION_BOTTOM_LEFT")]
        BottomLeft = 2,
        [CultureEnum("CROSS_POSITION_BOTTOM_RIGHT")]
        BottomRight = 3
    }

    
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum Formula
    {
        [CultureShortName("DEFERRED_VALUE_SHORT")]
        [CultureEnum("DEFERRED_VALUE")]
        DeferredValue,
        [CultureShortName("DEFERRED_AVERAGE_SHORT")]
        [CultureEnum("DEFERRED_AVERAGE")]
        DeferredAverage,
        /// <summary>
        /// Unknown has no attributes, unlike the two deferred formulas.
        /// </summary>
        Unknown
    }

    [TypeConverter(typeof(CultureEnumConverter))]
    public enum FormulaOperations
    {
        /// <summary>
        /// Each operation's Description holds its symbol, such as + for Sum or # for Deflation;
        /// None has an empty one, and the numbers 0 to 6 are fixed explicitly.
        /// </summary>
        [CultureEnum("FORMULA_OPERATION_NONE")]
        [Description("")]
        None = 0,
        [CultureEnum("FORMULA_OPERATION_SUM")]
        [Description("+")]
        Sum = 1,
        [CultureEnum("FORMULA_OPERATION_SUBTRACTION")]
        [Description("-")]
        Subtraction = 2,
        [CultureEnum("FORMULA_OPERATION_MULTIPLICATION")]
        [Description("*")]
        Multiplication = 3,
        [Description("/")]
        [CultureEnum("FORMULA_OPERATION_DIVISION")]
        Division = 4,
        [Description("%")]
        [CultureEnum("FORMULA_OPERATION_PERCENT")]
        Percent = 5,
        [CultureEnum("FORMULA_OPERATION_DEFLATION")]
        [Description("#")]
        Deflation = 6
    }

    [TypeConverter(typeof(CultureEnumConverter))]
    public enum HorizontalPosition
    {
        [CultureEnum("HORIZONTAL_POSITION_TOP")]
        Top = 0,
        [CultureEnum("HORIZONTAL_POSITION_BOTTOM")]
        Bottom = 1
    }
}
