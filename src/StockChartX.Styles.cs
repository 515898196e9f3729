using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// How the main symbol's bars are drawn (<see cref="SeriesTypeSelected"/>) and the colours
    /// the price styles draw them in.
    /// </summary>
    public partial class StockChartX
    {
        private static readonly SeriesTypeOHLC[] PriceSeriesTypes =
            { SeriesTypeOHLC.Open, SeriesTypeOHLC.High, SeriesTypeOHLC.Low, SeriesTypeOHLC.Close };

        private SeriesTypeEnum _seriesTypeSelected = SeriesTypeEnum.stCandleChart;

        /// <summary>
        /// The style of the main symbol's prices: candles, hollow candles, OHLC or HLC bars, a
        /// line or a histogram of its closes.
        /// </summary>
        public SeriesTypeEnum SeriesTypeSelected
        {
            get { return _seriesTypeSelected; }
            set
            {
                if (_seriesTypeSelected == value)
                {
                    return;
                }

                _seriesTypeSelected = value;
                foreach (var type in PriceSeriesTypes)
                {
                    var series = GetSeries(MainSymbol, type);
                    if (series != null)
                    {
                        series.RemovePaint();
                        series.SeriesType = value;
                    }
                }

                OnPropertyChanged(nameof(SeriesTypeSelected));
                Update(false);
            }
        }

        /// <summary>
        /// Rising candles show only their outline, filled with the panel's background.
        /// </summary>
        public bool CandleUpHollow
        {
            get { return SeriesTypeSelected == SeriesTypeEnum.stHollowCandleChart; }
        }

        public Color ChartUpColor { get; set; } = Colors.Green;

        public Color ChartDownColor { get; set; } = Colors.Red;

        /// <summary>
        /// The outlines of rising and falling candles (a hollow candle shows only its outline);
        /// without one a rising candle has none and a falling one takes its own colour.
        /// </summary>
        public Color? CandleUpOutlineColor { get; set; } = Colors.Green;

        public Color? CandleDownOutlineColor { get; set; }

        public bool CandleUpWickMatchesOutlineColor { get; set; }

        public bool CandleDownWickMatchesOutlineColor { get; set; }

        /// <summary>
        /// Price bars in a rising and a falling colour; otherwise all in <see cref="BarUpColor"/>.
        /// </summary>
        public bool ShowBarColors { get; set; }

        public Brush BarUpColor { get; set; } = Brushes.Green;

        public Brush BarDownColor { get; set; } = Brushes.Red;

        public Brush PositiveHistogramColor { get; set; } = Brushes.SteelBlue;

        /// <summary>
        /// The last bar shows the symbol's settlement in place of its close.
        /// </summary>
        public bool IsApplySettlementChecked { get; set; }

        /// <summary>
        /// Marks the price gaps in view that later bars have not closed, up to <see cref="MaxGaps"/>
        /// of them, the latest first.
        /// </summary>
        public bool ShowGap { get; set; }

        public int MaxGaps { get; set; } = 10;

        /// <summary>
        /// The lowest value of <paramref name="series"/> from <paramref name="startIndex"/> up to
        /// <paramref name="endIndex"/>, among its values with a value when
        /// <paramref name="notNullOnly"/>, passing zeros by when <paramref name="ignoreZero"/>;
        /// NaN when there is none.
        /// </summary>
        public double FindLowestPriceInRange(Series series, int startIndex, int endIndex, bool notNullOnly, bool ignoreZero)
        {
            return FindPriceInRange(series, startIndex, endIndex, notNullOnly, ignoreZero, -1);
        }

        public double FindHighestPriceInRange(Series series, int startIndex, int endIndex, bool notNullOnly, bool ignoreZero)
        {
            return FindPriceInRange(series, startIndex, endIndex, notNullOnly, ignoreZero, 1);
        }

        private static double FindPriceInRange(Series series, int startIndex, int endIndex, bool notNullOnly, bool ignoreZero, int sign)
        {
            var result = double.NaN;
            var count = notNullOnly ? series.TimeStampsNotNullOnly.Count : series.RecordCount;
            for (var i = System.Math.Max(startIndex, 0); i < System.Math.Min(endIndex, count); i++)
            {
                var value = series.GetValueByIndex(i, notNullOnly);
                if (!double.IsNaN(value) && !(ignoreZero && value == 0) && (double.IsNaN(result) || (value - result) * sign > 0))
                {
                    result = value;
                }
            }

            return result;
        }
    }
}
