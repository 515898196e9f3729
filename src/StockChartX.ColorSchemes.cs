using System.Collections.Generic;
using System.Linq;

namespace JalvaDor
{
    /// <summary>
    /// The chart's colour scheme: its colours come from the scheme of <see cref="ColorSchemeChartID"/>
    /// (<see cref="ResourceColorScheme"/>), which the options page and AlterColorSchemeControl pick.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The scheme the user keeps; empty for the default colours.
        /// </summary>
        public string ColorSchemeName { get; set; } = string.Empty;

        /// <summary>
        /// The user's colour schemes that <see cref="ResourceColorScheme"/> has loaded.
        /// </summary>
        public List<string> RequestSchemesList()
        {
            return ResourceColorScheme.ColorSchemeChartIDs.Where(id => id.StartsWith(ColorScheme.AltColorSchPath)).ToList();
        }

        /// <summary>
        /// Shows the chart in the colours of another scheme (the default ones for an empty name):
        /// the drawings that follow the scheme, the labels and the panels take them.
        /// </summary>
        public void SetColorSchemeInChart(string name)
        {
            var id = string.IsNullOrEmpty(name) ? null : name;
            if (id == ColorSchemeChartID)
            {
                return;
            }

            ColorSchemeChartID = id;
            foreach (var lineStudy in LineStudiesCollection)
            {
                lineStudy.UpdateDefaultColor();
            }

            foreach (var panel in PanelsCollection)
            {
                UpdatePanelLabels(panel);
            }

            Update(true);
        }
    }
}
