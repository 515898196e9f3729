using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using JalvaDor.Controls;
using JalvaDor.PriceStyles;
using StockChart.Candles;

namespace JalvaDor
{
    /// <summary>
    /// How a series shows on its panel's root canvas, by its type: as candles or price bars (the
    /// whole bar of its symbol at once), as a histogram, or as a line.
    /// </summary>
    public partial class Series
    {
        private SeriesTypeEnum _paintedType;
        private CandlestickPainter _candles;
        private PriceStyles.Style _style;
        private VisualHost _lineHost;
        private VisualHostConfig _linePen;

        public StockChartX ChartX
        {
            get { return Panel.Chart; }
        }

        /// <summary>
        /// Set once the series is drawn in its panel's current paint, by its own style or by the
        /// style of its symbol's bars.
        /// </summary>
        public bool Painted { get; set; }

        public double Opacity { get; set; } = 1;

        /// <summary>
        /// The colour of the series' line; black when not set.
        /// </summary>
        public Brush StrokeColor { get; set; }

        /// <summary>
        /// The colours of this series' rising and falling candles; null takes the chart's.
        /// </summary>
        public SolidColorBrush UpColor { get; set; }

        public SolidColorBrush DownColor { get; set; }

        /// <summary>
        /// The outlines of this series' candles, where the chart has outlines; null takes the
        /// chart's.
        /// </summary>
        public SolidColorBrush CandleUpOutlineColor { get; set; }

        public SolidColorBrush CandleDownOutlineColor { get; set; }

        /// <summary>
        /// Candles drawn with this series' own strokes, fills and thicknesses below instead of
        /// the colours.
        /// </summary>
        public bool UseEnhancedColoring { get; set; }

        public Brush WickUpStroke { get; set; }

        public Brush WickDownStroke { get; set; }

        public double WickStrokeThickness { get; set; } = 1;

        public Brush CandleUpStroke { get; set; }

        public Brush CandleUpFill { get; set; }

        public Brush CandleDownStroke { get; set; }

        public Brush CandleDownFill { get; set; }

        public double CandleStrokeThickness { get; set; } = 1;

        /// <summary>
        /// Drawn over the panel's own symbol, scaled to it.
        /// </summary>
        public bool IsSuperposition { get; set; }

        public double this[int index]
        {
            get { return _values[index].Value; }
        }

        public bool HasValue(int index)
        {
            return _values[index].HasValue;
        }

        public DateTime? GetTimeStampByIndex(int index, bool notNullOnly)
        {
            return _values.GetTimeStampByIndex(index, notNullOnly);
        }

        public double GetValueByIndex(int index, bool notNullOnly)
        {
            return _values.GetValueByIndex(index, notNullOnly);
        }

        public double GetY(double value)
        {
            return Panel.GetYPixel(value);
        }

        /// <summary>
        /// Open, high and low of a symbol show only in its bars; as a line or a histogram the
        /// symbol shows its close.
        /// </summary>
        private bool IsBarPart
        {
            get { return Symbol != null && (OHLCType == SeriesTypeOHLC.Open || OHLCType == SeriesTypeOHLC.High || OHLCType == SeriesTypeOHLC.Low); }
        }

        internal virtual void Paint()
        {
            if (_paintedType != SeriesType)
            {
                RemovePaint();
                _paintedType = SeriesType;
            }

            switch (SeriesType)
            {
                case SeriesTypeEnum.stCandleChart:
                case SeriesTypeEnum.stHollowCandleChart:
                    (_candles ?? (_candles = new CandlestickPainter(this))).Paint();
                    break;
                case SeriesTypeEnum.stStockBarChart:
                case SeriesTypeEnum.stStockBarChartHLC:
                    (_style ?? (_style = new Bar(this))).Paint();
                    break;
                case SeriesTypeEnum.stHistogram:
                case SeriesTypeEnum.stHistogramUpDown:
                    if (!IsBarPart)
                    {
                        (_style ?? (_style = new Histogram(this))).Paint();
                    }

                    break;
                case SeriesTypeEnum.stVolumeChart:
                    // The volume is kept off its panel's price scale and has no style of its own.
                    break;
                default:
                    if (!IsBarPart)
                    {
                        PaintLine();
                    }

                    break;
            }
        }

        /// <summary>
        /// Takes all the series has drawn off the canvas.
        /// </summary>
        internal virtual void RemovePaint()
        {
            if (_candles != null)
            {
                _candles.RemovePaint();
                _candles = null;
            }

            if (_style != null)
            {
                _style.Dispose();
                _style = null;
            }

            RemoveFillArea();
            if (_lineHost != null)
            {
                Panel.RootCanvas.Children.Remove(_lineHost);
                _lineHost.Dispose();
                _lineHost = null;
                _linePen = null;
            }

            Painted = false;
        }

        /// <summary>
        /// Joins the values of the records in view, each at its record's time stamp (the data
        /// paint's points), so a study that starts later than the chart's records stays under its
        /// bars; in the series' width and pattern.
        /// </summary>
        private void PaintLine()
        {
            var chart = ChartX;
            var canvas = Panel.RootCanvas;
            if (_lineHost == null)
            {
                _lineHost = new VisualHost((int)canvas.ActualWidth, (int)canvas.ActualHeight) { Tag = this };
                canvas.Children.Add(_lineHost);
                System.Windows.Controls.Panel.SetZIndex(_lineHost, ZIndexConstants.Series);
                _linePen = new VisualHostConfig();
            }
            else
            {
                _lineHost.Resize((int)canvas.ActualWidth, (int)canvas.ActualHeight);
            }

            _lineHost.Opacity = Opacity;
            _linePen.Stroke = StrokeColor ?? Brushes.Black;
            _linePen.Pen = CreateLinePen(_linePen.Stroke);
            var points = new List<Point>();
            for (var i = chart.FirstVisibleRecord; i < chart.LastVisibleRecord; i++)
            {
                DateTime date;
                double value;
                if (DataPaint.GetPoint(i, out date, out value) && !double.IsNaN(value))
                {
                    points.Add(new Point(chart.GetXPixel(i - chart.FirstVisibleRecord), Panel.GetYPixel(value)));
                }
            }

            _lineHost.RenderOpen();
            if (StrokePattern != LinePattern.None)
            {
                _lineHost.Add(_linePen, points);
            }

            _lineHost.RenderClose();
            Painted = true;
            PaintFillArea(chart);
        }
    }
}
