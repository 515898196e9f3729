using System.Collections.Generic;
using System.Linq;
using JalvaDor.Indicators;
using DO = JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
    /// <summary>
    /// The studies in a saved chart or template: written from the chart's studies and added back
    /// from them.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The chart's studies (their lines with them) as a chart saves them, panel by panel.
        /// </summary>
        public IEnumerable<DO.Indicator> SerializeIndicators()
        {
            return IndicatorsCollection.Where(i => !i.IsTwin).Select(i => i.Serialize()).ToList();
        }

        /// <summary>
        /// Adds the saved studies as <see cref="ProcessIndicatorInclusion"/> does, each with its saved
        /// parameters and paint, under its saved name where no study has it: those drawn over the
        /// prices on the main panel, the others on new panels, one for the studies that shared a
        /// panel. A type that is not registered is skipped.
        /// </summary>
        public void DeserializeIndicators(IEnumerable<DO.Indicator> indicators)
        {
            var panels = new Dictionary<int, ChartPanel>();
            foreach (var saved in indicators)
            {
                var registered = StockChartX_IndicatorsParameters.Indicators.FirstOrDefault(i => i.IndicatorType == saved.Type);
                if (registered == null)
                {
                    continue;
                }

                ChartPanel panel;
                if (MainPanelIndicatorTypes.Contains(saved.Type))
                {
                    panel = GetMainPanel();
                }
                else if (!panels.TryGetValue(saved.PanelIndex, out panel))
                {
                    panel = _panelsContainer.AddPanel();
                    panels.Add(saved.PanelIndex, panel);
                }

                var name = string.IsNullOrEmpty(saved.Name) || IndicatorsCollection.Any(i => i.Name == saved.Name)
                    ? IndicatorUtils.GetIndicatorName(saved.Type, IndicatorsCollection)
                    : saved.Name;
                IncludeIndicator(registered, name, panel, saved);
            }
        }

        /// <summary>
        /// The studies' part of the chart's saved form.
        /// </summary>
        partial void SaveIndicators(DO.Chart chart)
        {
            chart.Indicators = SerializeIndicators().ToList();
        }

        /// <summary>
        /// The saved studies, with their panels, take the place of the chart's.
        /// </summary>
        partial void RestoreIndicators(DO.Chart chart)
        {
            foreach (var indicator in IndicatorsCollection.Where(i => !i.IsTwin).ToList())
            {
                RemoveIndicator(indicator);
            }

            DeserializeIndicators(chart.Indicators);
        }
    }
}
