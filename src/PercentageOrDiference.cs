using System.ComponentModel;
namespace JalvaDor {
    // Representa si en un evento está activado mostrar el valor en porcentaje o en porcentual
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum PercentageOrDiference {        
        /// <summary>
        /// Shares its resource keys with MomentumExibitionMethod.
        /// </summary>
        [CultureEnum("OPTION_PERCENTAGE")]
        Percentage,
        [CultureEnum("OPTION_DIFERENCE")]
        Diference
    }
}
