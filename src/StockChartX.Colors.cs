using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// The colours the price styles paint with, and the price gaps they mark.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The fill of candles that close at or above their open.
        /// </summary>
        public Color ChartUpColor { get; set; } = Colors.Green;

        public Color ChartDownColor { get; set; } = Colors.Red;

        /// <summary>
        /// The outline of rising candles; none (the fill's colour) unless set.
        /// </summary>
        public Color? CandleUpOutlineColor { get; set; }

        public Color? CandleDownOutlineColor { get; set; }

        /// <summary>
        /// Whether a rising candle's wick takes its outline colour.
        /// </summary>
        public bool CandleUpWickMatchesOutlineColor { get; set; }

        public bool CandleDownWickMatchesOutlineColor { get; set; }

        public Brush BarUpColor { get; set; } = Brushes.Green;

        public Brush BarDownColor { get; set; } = Brushes.Red;

        /// <summary>
        /// Whether OHLC and HLC bars take the rising and falling colours; all rising otherwise.
        /// </summary>
        public bool ShowBarColors { get; set; }

        public Brush PositiveHistogramColor { get; set; } = Brushes.Green;

        /// <summary>
        /// Whether the candles mark the price gaps that later bars have not filled, the last
        /// <see cref="MaxGaps"/> of them.
        /// </summary>
        public bool ShowGap { get; set; }

        public int MaxGaps { get; set; } = 5;
    }
}
