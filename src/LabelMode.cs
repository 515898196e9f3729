using System.ComponentModel;
namespace JalvaDor {
    /// <summary>
    /// Tipos de labels para escalas de eje Y.
    /// Auto: El número de labels generados se decide
    /// de manera automática en base al tamaño de las marcas.
    /// Fixed: El número de labels se fija mediante configuración.
    /// </summary>
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum LabelMode {
        /// <summary>
        /// MaxMin is not described in the summary above.
        /// </summary>
        [CultureEnum("LABEL_MODE_AUTO")]
        Auto,
        [CultureEnum("LABEL_MODE_FIXED")]
        Fixed,
        [CultureEnum("LABEL_MODE_MAX_MIN")]
        MaxMin
    }
}
