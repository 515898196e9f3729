using System.ComponentModel;
namespace JalvaDor {
    /// <summary>
    /// Operaciones realizadas en el indicador de spread:
    /// Percent: (B1 / B2) * 100
    /// Proportion: B1 / B2
    /// Difference: B1 - B2
    /// </summary>
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum SpreadOperations {
        /// <summary>
        /// Description holds a fixed label apart from the localised key; Percent is B1/B2*100, so 2
        /// and 4 give 50.
        /// </summary>
        [CultureEnum("SPREAD_OPERATION_PERCENT")]
        [Description("Spread %")]
        Percent,
        [CultureEnum("SPREAD_OPERATION_PROPORTION")]
        [Description("Spread \x03D5")]
        Proportion,
        [CultureEnum("SPREAD_OPERATION_DIFF")]
        [Description("Spread -")]
        Difference,
    }
}
