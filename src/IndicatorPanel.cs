/*
 * Where an indicator is drawn, in its own panel or the main panel, each with a culture key.
 */
using System.ComponentModel;
namespace JalvaDor {
    [TypeConverter(typeof(CultureEnumConverter))]
    public enum IndicatorPanel {
        [CultureEnum("INDICATOR_PANEL_SEPARATED_PANEL")]
        SeparatedPanel,
        [CultureEnum("INDICATOR_PANEL_MAIN_PANEL")]
        MainPanel
    }
}
