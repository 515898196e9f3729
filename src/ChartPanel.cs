using System.Collections.Generic;
using System.Windows.Controls;
using JalvaDor.Indicators;

namespace JalvaDor
{
    /// <summary>
    /// One pane of the chart, a row of its <see cref="PanelsContainer"/>: it holds series and
    /// indicators; the scale and painting parts are added beside this file.
    /// </summary>
    public partial class ChartPanel : UserControl
    {
        private readonly List<Series> _seriesCollection = new List<Series>();
        private readonly List<Indicator> _indicatorsCollection = new List<Indicator>();

        public StockChartX Chart { get; internal set; }

        /// <summary>
        /// The panel's row in the chart; the main panel, which holds the main symbol's prices, is 0.
        /// </summary>
        public int Index { get; internal set; }

        public bool IsMain
        {
            get { return Index == 0; }
        }

        public List<Series> SeriesCollection
        {
            get { return _seriesCollection; }
        }

        public List<Indicator> IndicatorsCollection
        {
            get { return _indicatorsCollection; }
        }

        public void AddSeries(Series series)
        {
            series.Panel = this;
            _seriesCollection.Add(series);
        }
    }
}
