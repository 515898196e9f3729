using System.ComponentModel;
namespace JalvaDor {
    // Representa el método de cálculo de los indicadores de resistencia y soporte.
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum ResistanceAndSupportMethod {
        /// <summary>
        /// Unknown has no resource key, so it is not meant to be displayed.
        /// </summary>
        [CultureEnum("ENUM_RESISTANCE_AND_SUPPORT_NARROW")]
        Narrow,
        [CultureEnum("ENUM_RESISTANCE_AND_SUPPORT_WIDE")]
        Wide,
        Unknown
    }
}
