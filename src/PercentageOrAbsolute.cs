using System.ComponentModel;
namespace JalvaDor {
    // Representa si en un evento está activado mostrar el valor en porcentaje o en absoluto
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum PercentageOrAbsolute {
        /// <summary>
        /// Absolute is 0 and is the default.
        /// </summary>
        [CultureEnum("ENUM_ABSOLUTE")]
        Absolute,
        [CultureEnum("ENUM_PERCENTAGE")]
        Percentage
    }
}
