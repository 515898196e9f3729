using JalvaDor.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// The chart's measuring tools, one of each: the ruler (<see cref="Commands.RulerCommand"/>) and
    /// the variometer (<see cref="Commands.VariometerCommand"/>). While one is active, each press on a
    /// panel starts a measure there and the drag stretches it; Esc turns them off.
    /// </summary>
    public partial class StockChartX
    {
        private Ruler _ruler;
        private Variometer _variometer;

        public Ruler Ruler
        {
            get { return _ruler ?? (_ruler = PlaceMeasure(new Ruler(this))); }
        }

        public Variometer Variometer
        {
            get { return _variometer ?? (_variometer = PlaceMeasure(new Variometer(this))); }
        }

        /// <summary>
        /// The main symbol's highs, which the variometer searches for the highest value of its span.
        /// </summary>
        public Series HighSeries
        {
            get { return GetSeries(MainSymbol, SeriesTypeOHLC.High); }
        }

        public Series LowSeries
        {
            get { return GetSeries(MainSymbol, SeriesTypeOHLC.Low); }
        }

        public Series CloseSeries
        {
            get { return MainSeries; }
        }

        /// <summary>
        /// A measuring tool starts on the main panel; a press on another panel moves it there. A new
        /// main symbol brings new series, so the tool is put on its panel again, where it looks its
        /// series up anew.
        /// </summary>
        private T PlaceMeasure<T>(T measure) where T : LineStudy
        {
            measure.SetChartPanel(GetMainPanel());
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(MainSymbol))
                {
                    measure.SetChartPanel(measure.Panel);
                }
            };
            return measure;
        }
    }
}
