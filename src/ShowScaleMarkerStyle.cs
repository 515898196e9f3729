using System.ComponentModel;
namespace JalvaDor {
    // Representa la forma de mostrar el marker en la escala del panel principal
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum ShowScaleMarkerStyle {
        /// <summary>
        /// CalculatedValue and RealValue show marker values; Hidden is 0.
        /// </summary>
        [CultureEnum("PROPERTY_SHOW_SCALE_MARKER_HIDE")]
        Hidden,
        [CultureEnum("PROPERTY_SHOW_SCALE_MARKER_SHOW")]
        Visible,
        [CultureEnum("PROPERTY_SHOW_SCALE_MARKER_SHOW_VALUE")]
        CalculatedValue,
        [CultureEnum("PROPERTY_SHOW_SCALE_MARKER_SHOW_REAL_VALUE")]
        RealValue
    }
}
