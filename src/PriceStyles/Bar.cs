/*
 * Draws price bars for a series on its panel's root canvas as two WPF Path shapes, one for rising
 * bars and one for falling bars. PaintInternal checks that there are records to show.
 * UpdateSettings then sizes strokes and ticks from the chart's bar width and colors both paths.
 * GetPoints walks the visible records and turns open, high, low and close values into pixel
 * points, and AddBarFigure groups them into short segments. RenderPoints streams those segments
 * into frozen geometry. The two paths are created lazily on first access and reused on every
 * repaint, and RemovePaint detaches them from the canvas.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor.LineStudies;
using JalvaDor.PaintObjects;

namespace JalvaDor.PriceStyles
{
    internal sealed class Bar : Style
    {
        //______________________________________________

        #region Private Properties

        //______________________________________________

        private Path _pathBarUp;

        private Path _pathBarDown;

        private StockChartX Chart
        {
            get { return BaseSeries.ChartX; }
        }

        private ChartPanel Panel
        {
            get { return BaseSeries.Panel; }
        }

        private ExtendableCanvas Parent
        {
            get { return BaseSeries.Panel._rootCanvas; }
        }

        /// <summary>
        /// Created on first read with hit testing off, so mouse input passes through the bars, and
        /// placed on the PriceStyles1 z-layer; every later read returns the same instance.
        /// </summary>
        private Path PathBarUp
        {
            get
            {
                if (_pathBarUp == null)
                {
                    _pathBarUp = new Path();
                    _pathBarUp.IsHitTestVisible = false;
                    Parent.Children.Add(_pathBarUp);
                    System.Windows.Controls.Panel.SetZIndex(_pathBarUp, ZIndexConstants.PriceStyles1);
                }
                return _pathBarUp;
            }
        }

        /// <summary>
        /// Same lazy creation as PathBarUp, for bars drawn in the down color.
        /// </summary>
        private Path PathBarDown
        {
            get
            {
                if (_pathBarDown == null)
                {
                    _pathBarDown = new Path();
                    _pathBarDown.IsHitTestVisible = false;
                    Parent.Children.Add(_pathBarDown);
                    System.Windows.Controls.Panel.SetZIndex(_pathBarDown, ZIndexConstants.PriceStyles1);
                }
                return _pathBarDown;
            }
        }

        /// <summary>
        /// When the selected series type is stStockBarChart, AddBarFigure also draws the left open
        /// tick; otherwise a bar has only its high-low line and close tick.
        /// </summary>
        private bool IsOHLC
        {
            get { return Chart.SeriesTypeSelected == SeriesTypeEnum.stStockBarChart; }
        }

        /// <summary>
        /// Painting is skipped when there is no series, no records, the first visible record lies
        /// beyond the record count, or the chart is frozen.
        /// </summary>
        private bool Reload
        {
            get
            {
                if (BaseSeries == null) return false;
                if (Chart.RecordCount == 0) return false;
                if (Chart.RecordCount < Chart.FirstVisibleRecord) return false;
                if (Chart.IsFrozen) return false;
                return true;
            }
        }

        #endregion Private Properties
        //______________________________________________

        #region Properties

        //______________________________________________

        public double LeftTick { get; private set; }

        public double RightTick { get; private set; }

        public double StrokeThicknessSpacing { get; private set; }

        public double StrokeThickness { get; private set; }

        #endregion Properties

        //______________________________________________

        #region Constructors

        //______________________________________________

        public Bar(Series stock) : base(stock) { }

        #endregion Constructors

        //______________________________________________

        #region Public Methods

        //______________________________________________

        public override void RemovePaint()
        {
            // Reads the lazy properties, so if nothing was painted yet the paths are created and
            // added here, then removed again; the fields keep the instances for the next paint.
            Parent.Children.Remove(PathBarUp);
            Parent.Children.Remove(PathBarDown);
        }

        #endregion Public Methods

        //______________________________________________

        #region Internal Methods

        //______________________________________________

        protected override bool PaintInternal()
        {
            if (!Reload) return false;
            if (Chart == null) return false;

            // Must run before GetPoints, because AddBarFigure reads StrokeThicknessSpacing,
            // LeftTick and RightTick set here.
            UpdateSettings();

            var lstBarUp = new List<FigurePoint>();
            var lstBarDown = new List<FigurePoint>();

            GetPoints(lstBarUp, lstBarDown);

            // Each paint replaces the whole geometry, so an empty list clears any bars drawn
            // earlier.
            PathBarUp.Data = RenderPoints(lstBarUp);
            PathBarDown.Data = RenderPoints(lstBarDown);

            return true;
        }

        #endregion Internal Methods

        //______________________________________________

        #region Private Methods

        //______________________________________________

        private void UpdateSettings()
        {
            //get settings

            var item = StockDefinition.GetStockConfig(Chart.BarWidth);

            StrokeThickness = item.StrokeThickness;

            // Example with IntervalWidth above 1, StrokeThickness 2 and RightHalfTick 3: the
            // spacing is 1 and RightTick is 5. A half tick of 0 stays 0, so no tick is drawn. At
            // an interval width of 1 or less, everything is 0 and the ticks shrink to a point at
            // x.
            if (Chart.IntervalWidth > 1)
            {
                StrokeThicknessSpacing = StrokeThickness / 2;
                RightTick = item.RightHalfTick == 0 ? 0 : item.RightHalfTick + StrokeThickness;
                LeftTick = item.LeftHalfTick == 0 ? 0 : item.LeftHalfTick + StrokeThickness;
            }
            else
            {
                StrokeThicknessSpacing = 0D;
                RightTick = 0D;
                LeftTick = 0D;
            }

            //set settings

            PathBarUp.StrokeThickness = StrokeThickness;
            PathBarUp.Stroke = Chart.BarUpColor;
            PathBarUp.Fill = Chart.BarUpColor;
            PathBarUp.Opacity = BaseSeries.Opacity;

            // The lazy getter adds the path only when it first creates it, so after RemovePaint
            // this check is what puts the path back on the canvas; without it, bars would stay
            // hidden.
            if (!Parent.Children.Contains(PathBarUp))
                Parent.Children.Add(PathBarUp);


            PathBarDown.StrokeThickness = StrokeThickness;
            PathBarDown.Stroke = Chart.BarDownColor;
            PathBarDown.Fill = Chart.BarDownColor;
            PathBarDown.Opacity = BaseSeries.Opacity;

            if (!Parent.Children.Contains(PathBarDown))
                Parent.Children.Add(PathBarDown);
        }

        private void GetPoints(List<FigurePoint> lstBarUp, List<FigurePoint> lstBarDown)
        {
            if (lstBarUp == null) return;
            if (lstBarDown == null) return;
            if (Chart == null) return;

            double x = 0;
            double open = 0, high = 0, low = 0, close = 0;

            // All four price fields are looked up by the series symbol; if any is missing,
            // painting ends with empty lists and the paths are cleared.
            var seriesOpen = Chart.GetSeries(Symbol, SeriesTypeOHLC.Open);
            var seriesHigh = Chart.GetSeries(Symbol, SeriesTypeOHLC.High);
            var seriesLow = Chart.GetSeries(Symbol, SeriesTypeOHLC.Low);
            var seriesClose = Chart.GetSeries(Symbol, SeriesTypeOHLC.Close);

            if (seriesOpen == null) return;
            if (seriesHigh == null) return;
            if (seriesLow == null) return;
            if (seriesClose == null) return;

            seriesOpen.Painted = seriesHigh.Painted = seriesLow.Painted = seriesClose.Painted = true;

            double posY = 0;

            double tempOpen = 0;
            double tempClose = 0;

            var startIndex = Chart.FirstVisibleRecord;

            // LastVisibleRecord is exclusive. A record lacking any of the four values or a
            // timestamp is skipped, which leaves a gap at its slot.
            for (; startIndex < Chart.LastVisibleRecord; startIndex++)
            {
                if (!seriesHigh.HasValue(startIndex)) continue;
                if (!seriesLow.HasValue(startIndex)) continue;
                if (!seriesClose.HasValue(startIndex)) continue;
                if (!seriesOpen.HasValue(startIndex)) continue;

                var dt = BaseSeries.GetTimeStampByIndex(startIndex, false);
                if (dt == null) continue;

                // The X pixel is relative to the first visible record, so the offset from
                // FirstVisibleRecord is passed rather than the absolute index.
                x = Chart.GetXPixel(startIndex - Chart.FirstVisibleRecord, false);
                // Converts the raw prices to vertical pixels using the panel's current scale.
                open = Panel.GetYPixel(seriesOpen[startIndex]);
                high = Panel.GetYPixel(seriesHigh[startIndex]);
                low = Panel.GetYPixel(seriesLow[startIndex]);

                // The close tick is drawn at the settlement value when CanApplySettlement allows
                // it for this record, and at the recorded close otherwise.
                if (CanApplySettlement(startIndex))
                {
                    posY = GetSettlementeValue(startIndex);
                }
                else
                {
                    posY = seriesClose[startIndex];
                }

                posY = Panel.GetYPixel(posY);
                close = posY;

                // The color is chosen from the raw open and close, not the settlement value. For
                // example, open 10 and close 9 go to the down list, while open 10 and close 10 go
                // to the up list. With bar colors off, every bar uses the up path.
                if (Chart.ShowBarColors)
                {
                    //color bar
                    tempOpen = seriesOpen[startIndex];
                    tempClose = seriesClose[startIndex];

                    if (tempOpen > tempClose)
                    {
                        AddBarFigure(lstBarDown, x, open, high, low, close);
                    }
                    else
                    {
                        AddBarFigure(lstBarUp, x, open, high, low, close);
                    }
                }
                else
                {
                    AddBarFigure(lstBarUp, x, open, high, low, close);
                }
            }
        }

        /// <summary>
        /// Each begin point is followed by one line-to, so a bar adds two or three separate
        /// segments. With x 100, spacing 1 and RightTick 5, the close tick runs from 99 to 105.
        /// Starting half a stroke left of x makes the tick join the vertical line.
        /// </summary>
        private void AddBarFigure(List<FigurePoint> lstPoint, double x, double yOpen, double yHigh, double yLow, double yClose)
        {
            if (lstPoint == null) return;
            lstPoint.Add(new FigurePoint(x, yHigh, true));
            lstPoint.Add(new FigurePoint(x, yLow, false));

            lstPoint.Add(new FigurePoint(x - StrokeThicknessSpacing, yClose, true));
            lstPoint.Add(new FigurePoint(x + RightTick, yClose, false));

            if (IsOHLC)
            {
                // The open tick mirrors the close tick: it starts half a stroke right of x and
                // runs left to x minus LeftTick.
                lstPoint.Add(new FigurePoint(x + StrokeThicknessSpacing, yOpen, true));
                lstPoint.Add(new FigurePoint(x - LeftTick, yOpen, false));
            }
        }

        private StreamGeometry RenderPoints(List<FigurePoint> lstBarPoint)
        {
            //To ensure better cpu / memory utilization we adapt a StreamGeometry whit context instead a PathGeometry.

            var geometry = new StreamGeometry();

            using (var ctx = geometry.Open())
            {
                for (int i = 0; i < lstBarPoint.Count; i++)
                {
                    var pointItem = lstBarPoint[i];
                    // A begin point opens a new unfilled, unclosed figure, and the line-to that
                    // follows draws a stroked segment to it. The list is expected to start with a
                    // begin point.
                    if (pointItem.IsBeginFigure)
                        ctx.BeginFigure(pointItem.Point, false, false);
                    else
                        ctx.LineTo(pointItem.Point, true, true);
                }
            }
            // Freezing makes the geometry immutable and removes change tracking; this is enough
            // because every paint builds a new geometry rather than editing the old one.
            if (geometry.CanFreeze)
                geometry.Freeze();
            return geometry;
        }
        #endregion Private Methods
    }
}
