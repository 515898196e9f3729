/*
 * Implements a chart ruler that the user drags from one point to another, showing the price
 * difference, the relative change and the number of bars between the two ends. Setting Active to
 * true makes the chart treat the ruler as the next line study to add, and StartPaint, Painting and
 * EndPaint then follow the drag, each calling Update. Update copies the start and end points into
 * a VectorShape line and grid that CreatePaint adds to the panel. The bar count comes from the
 * panel's Series, which is cached until SeriesType or the panel changes. BarNumber is cached
 * against the dates it was computed for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Shapes;
using JalvaDor;
using JalvaDor.Controls;
using JalvaDor.PriceStyles;
using JalvaDor.PaintObjects;

namespace JalvaDor.LineStudies
{
    public class Ruler : LineStudy
    {
        const string _uriRulerCursor = "pack://application:,,,/JalvaDor.StockChartX;component/Themes/Cursor/Ruler.cur";
        #region properties
        #region variables
        /// <summary>
        /// Together with _barEndDate, holds the start and end dates for which _barNumber was last
        /// computed successfully; BarNumber recomputes whenever either point's date differs from
        /// them.
        /// </summary>
        DateTime _barStartDate;
        DateTime _barEndDate = DateTime.MinValue;
        Cursor _RulerCursor;
        int _barNumber;
        bool _active;
        /// <summary>
        /// Overlay label count seen on the last Update, so the overlay height is only re-read when
        /// the count changes.
        /// </summary>
        int _lastOverlayLabelsCount;
        Series _series;
        SeriesTypeOHLC _seriesType;
        VectorShape _vectorShape;
        #endregion
        /// <summary>
        /// Built lazily by GetSeries on first use and kept until ResetSeries clears it, so changing
        /// SeriesType or the panel makes the next access rebuild it.
        /// </summary>
        protected Series Series
        {
            get
            {
                if (_series == null)
                    _series = GetSeries();

                return _series;
            }
        }
        public override Cursor Cursor
        {
            // Loads the ruler cursor from the application resources once and caches it; if the
            // resource stream cannot be obtained, the base class cursor is cached instead.
            get
            {
                if (_RulerCursor == null)
                {
                    StreamResourceInfo resourceInfo = Application.GetResourceStream(new Uri(_uriRulerCursor));
                    if (resourceInfo != null && resourceInfo.Stream != null)
                        _RulerCursor = new Cursor(resourceInfo.Stream);

                    if (_RulerCursor == null)
                        _RulerCursor = base.Cursor;
                }
                return _RulerCursor;
            }
        }
        public override string Name { get { return _studyType.ToStringCulture(); } }

        public bool Active
        {
            get { return _active; }
            // Side effects run only on a real change, but PropertyChanged is raised on every
            // assignment, including one with the same value.
            set
            {
                if (_active != value)
                {
                    _active = value;
                    ActiveChanged();
                }
                OnPropertyChanged("Active");
            }
        }

        public SeriesTypeOHLC SeriesType
        {
            get { return _seriesType; }
            set
            {
                // The cached series is cleared before the new type is stored, so the next Series
                // access fetches the series for the new type.
                if (_seriesType != value)
                {
                    ResetSeries();
                    _seriesType = value;
                }
            }
        }

        public override Brush DefaultColor { get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Traces, this.Chart); } }

        public Brush RulerLine { get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.VariometerLine, this.Chart); } }

        public Brush RulerGrid { get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.VariometerGrid, this.Chart); } }

        /// <summary>
        /// Null until CreatePaint has created the shape.
        /// </summary>
        public override UIElement Element
        {
            get
            {
                if (_vectorShape != null)
                    return _vectorShape.Line;

                return null;
            }
        }

        public int BarNumber
        {
            // Recomputes only when either end has moved to another date; a failed computation
            // leaves the cached dates unchanged, so it is retried on the next read.
            get
            {
                if (StartPoint.XDateTime != _barStartDate || EndPoint.XDateTime != _barEndDate)
                    CalculateBarNumber(Series);
                return _barNumber;
            }
        }
        #endregion

        #region constructor
        public Ruler(StockChartX chart)
        {
            _barStartDate = DateTime.MinValue;
            _studyType = StudyType.Ruler;
            _chartX = chart;

            // Clearing _series here, once the chart is set, makes the first Series access use the
            // Close series.
            CountByType = -1;
            TooltipEnabled = false;

            this.SeriesType = SeriesTypeOHLC.Close;
        }
        #endregion

        #region public methods
        public override void CreateContextMenu()
        {
            // Removing goes through the Active setter, whose ActiveChanged clears the pending
            // study, restores the arrow cursor, removes the shape and stops the manual crosshair.
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_REMOVE, new RoutedEventHandler((sender1, e1) => { Active = false; })));
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_HELP, new RoutedEventHandler((sender, e) => { _chartX.OpenHelp("Help.LineStudy.Ruler", 0); })));
        }

        public override void StartPaint(Point startPoint = default(Point))
        {
            // Start and end are both placed on the click point, so the line begins with zero
            // length and Painting then moves only the end.
            ClearPoints();

            DrawAction = DrawWorFlow.Paint;

            Mouse.OverrideCursor = Cursor;


            StartLocation = startPoint;
            StartPoint.XPixel = StartLocation.X;
            StartPoint.YPixel = StartLocation.Y;

            EndPoint.XPixel = StartLocation.X;
            EndPoint.YPixel = StartLocation.Y;

            CreatePaint();
            Update();


            // The crosshair stays off while the user drags and is turned back on by EndPaint.
            this.Chart.EnabledCrossHair = false;
        }

        public override void Painting(Point currentPoint)
        {
            Mouse.OverrideCursor = Cursor;


            DrawAction = DrawWorFlow.Paint;

            // The start is set again from StartLocation on every move, so it stays anchored to the
            // original click.
            StartPoint.XPixel = StartLocation.X;
            StartPoint.YPixel = StartLocation.Y;

            EndPoint.XPixel = currentPoint.X;
            EndPoint.YPixel = currentPoint.Y;
            Update();
        }

        public override void EndPaint()
        {
            Update();
            this.Chart.EnabledCrossHair = true;
        }

        public override void UpdateDefaultColor()
        {
            if (_vectorShape != null)
            {
                _vectorShape.Grid.Background = RulerGrid;
                _vectorShape.Line.SetValue(Shape.StrokeProperty, RulerLine);
            }
        }
        public override void ShowDialog(bool doubleClick = true)
        {
        }

        /// <summary>
        /// Repeats the activation steps without changing Active, so an active ruler is armed again
        /// for the next drag.
        /// </summary>
        public void Reload()
        {
            if (Active)
            {
                this.Chart.LineStudyToAdd = this;
                Mouse.OverrideCursor = Cursor;
                this.Chart.StartManualCrossHair();
            }
        }
        #endregion

        #region protected methods
        protected override void CreatePaint()
        {
            // The shape is created once and reused across drags; later calls only add it back to
            // the panel if it is missing.
            if (_vectorShape == null)
            {
                _vectorShape = new VectorShape(false);
                _vectorShape.Line.Tag = this;
                _vectorShape.Line.SetValue(Shape.StrokeProperty, RulerLine);
                _vectorShape.Line.StrokeThickness = 1;
                _vectorShape.Grid.Background = RulerGrid;
                _vectorShape.SetValue(Canvas.ZIndexProperty, ZIndexConstants.LineStudies1);
            }


            if (Parent != null)
            {
                if (_vectorShape != null)
                {
                    // The number and date formats are copied from the panel and chart each time
                    // the shape is attached, so a reattached shape picks up the current settings.
                    if (this.Parent.Children.Contains(_vectorShape) == false)
                    {
                        _vectorShape.DisplayFormatType = base.Panel.DisplayFormatType;
                        _vectorShape.FormatPrice = this.Chart.DefaultNumericFormat;
                        _vectorShape.FormatDate = this.Chart.DefaultDateTimeFormat;
                        this.Parent.Children.Add(_vectorShape);
                    }
                }
            }
        }

        /// <summary>
        /// Together with the empty Move and Resize below, this leaves the ruler with no selection
        /// handles, dragging or resizing once drawn.
        /// </summary>
        protected override void ShowSelection(bool value = false)
        {
            return;
        }

        internal override void Move(Vector drag)
        {
            return;
        }

        internal override void Resize(Corner corner, Point newPosition)
        {
            return;
        }

        internal override void RemoveLineStudy()
        {
            if (Parent != null)
            {
                if (_vectorShape != null)
                {
                    if (this.Parent.Children.Contains(_vectorShape))
                    {
                        this.Parent.Children.Remove(_vectorShape);
                    }
                }
            }
            base.RemoveLineStudy();
        }

        internal override void SetChartPanel(ChartPanel chartPanel)
        {
            // The shape is detached from the old parent before the base class switches panels. The
            // series is then reset because GetSeries depends on the panel's type.
            if (Panel != null)
            {
                if (_vectorShape != null)
                {
                    if (this.Parent.Children.Contains(_vectorShape))
                    {
                        this.Parent.Children.Remove(_vectorShape);
                    }
                }
            }
            base.SetChartPanel(chartPanel);
            ResetSeries();
        }

        internal override void Update()
        {
            if (_vectorShape != null)
            {
                // Runs first so the shape knows the current overlay label height before the line
                // and grid are placed.
                SetOverlayLabels();

                _vectorShape.Line.X1 = StartPoint.XPixel;
                _vectorShape.Line.Y1 = StartPoint.YPixel;

                _vectorShape.Line.X2 = EndPoint.XPixel;
                _vectorShape.Line.Y2 = EndPoint.YPixel;

                _vectorShape.Line.StartPrice = StartPoint.YPrice;
                _vectorShape.Line.EndPrice = EndPoint.YPrice;

                _vectorShape.Line.StartDate = StartPoint.XDateTime;
                _vectorShape.Line.EndDate = EndPoint.XDateTime;

                _vectorShape.Grid.DiffValue = CalculateDiffValue();
                _vectorShape.Grid.DiffPercentage = CalculateDiffPercentage();
                // Reading BarNumber may trigger CalculateBarNumber if either end has moved to a
                // new date.
                _vectorShape.Grid.BarNumber = BarNumber;
            }

            if (this.Chart.ShowTableValues)
            {
                this.Chart.HighLightRowTableValues(EndPoint.XDateTime);
            }
        }
        #endregion

        #region private methods

        private void SetOverlayLabels()
        {
            int value = 0;

            // The height is updated only when the label count changes; with no labels it is set to
            // 0.
            value = Panel.OverlayLabels.Children.Count;

            if (value != _lastOverlayLabelsCount)
            {
                if (value > 0)
                {
                    _vectorShape.OverlayLabelHeight = Panel.OverlayLabels.ActualHeight;

                }
                else
                {
                    _vectorShape.OverlayLabelHeight = 0;
                }

                _lastOverlayLabelsCount = value;
            }
        }

        private void ActiveChanged()
        {
            if (_active)
            {
                this.Chart.LineStudyToAdd = this;
                Mouse.OverrideCursor = Cursor;
                this.Chart.StartManualCrossHair();
            }
            else
            {
                // Deactivation clears the pending study and also removes the shape from the panel.
                this.Chart.LineStudyToAdd = null;
                Mouse.OverrideCursor = Cursors.Arrow;
                RemoveLineStudy();
                this.Chart.StopManualCrossHair();
            }
        }

        private void ClearPoints()
        {
            StartPoint.XPixel = StartPoint.YPixel = EndPoint.XPixel = EndPoint.YPixel = 0;

            if (_vectorShape != null)
            {
                _vectorShape.Line.X1 = _vectorShape.Line.X2 = _vectorShape.Line.Y1 = _vectorShape.Line.Y2 = 0;
            }
        }

        /// <summary>
        /// Returns the point at targetDate if it has a value. Otherwise it looks for the nearest
        /// timestamps with values on either side: Up takes the right neighbour and Down the left.
        /// If no neighbour is found, it returns ChartDataPoint.NullPoint.
        /// </summary>
        private ChartDataPoint GetAproximateDataPoint(Series series, DateTime targetDate, Variometer.Round round)
        {
            object dataPoint = series.GetDataPoint(targetDate);
            if ((dataPoint as ChartDataPoint).HasValue)
            {
                return dataPoint as ChartDataPoint;
            }

            DateTime left = DateTime.MinValue;
            DateTime right = DateTime.MinValue;
            if (Utils.GetAproximateDateTime(targetDate, series.TimeStampsNotNullOnly, out left, out right))
            {
                if (round == Variometer.Round.Up)
                {
                    if (right != DateTime.MinValue)
                        return series.GetDataPoint(right);
                }
                else if (round == Variometer.Round.Down)
                {
                    if (left != DateTime.MinValue)
                        return series.GetDataPoint(left);
                }
            }

            return ChartDataPoint.NullPoint;
        }
        private void SwapValues<T>(ref T v1, ref T v2)
        {
            T temp = v1;
            v1 = v2;
            v2 = temp;
        }

        private void CalculateBarNumber(Series series)
        {
            DateTime dt1 = StartPoint.XDateTime;
            DateTime dt2 = EndPoint.XDateTime;

            // The dates are ordered so the count is the same whether the user drags left or right.
            if (dt1 > dt2)
            {
                this.SwapValues<DateTime>(ref dt1, ref dt2);
            }
            if (dt1 == dt2)
            {
                // Equal dates give 0, but the cached dates are not updated, so the calculation
                // runs again on each read.
                _barNumber = 0;
                return;
            }
            // The earlier end rounds up and the later end rounds down, so only bars inside the
            // dragged span are counted.
            ChartDataPoint chartDataPoint1 = GetAproximateDataPoint(series, dt1, Variometer.Round.Up);
            ChartDataPoint chartDataPoint2 = GetAproximateDataPoint(series, dt2, Variometer.Round.Down);

            if (!chartDataPoint1.IsNull && !chartDataPoint2.IsNull)
            {
                int startIndex = series.DataCollection.GetIndexByTimeStamp(chartDataPoint1.Date, true);
                int endIndex = series.DataCollection.GetIndexByTimeStamp(chartDataPoint2.Date, true);

                // Both ends are counted: for example, index 3 to index 7 gives 5 bars.
                int count = endIndex - startIndex + 1;

                // The range is taken from the non-null values only, so startIndex and endIndex must index
                // that same list; GetRange throws if startIndex is negative or startIndex + count runs past
                // its end.
                List<double> barValues = series.NotNullValues.ToList().GetRange(startIndex, count);

                if (barValues.Count > 0)
                {
                    // The cache keys store the unswapped point dates, which are the values
                    // BarNumber compares against.
                    _barNumber = count;

                    _barStartDate = StartPoint.XDateTime;
                    _barEndDate = EndPoint.XDateTime;
                }
                else
                {
                    _barNumber = 0;
                }
            }
        }

        private double CalculateDiffValue()
        {
            // Positive when the end is above the start, in price units.
            return EndPoint.YPrice - StartPoint.YPrice;
        }

        private double CalculateDiffPercentage()
        {
            // The result is a fraction, not a percentage: for example, 100 to 110 gives 1.1 - 1 =
            // 0.1. A ratio rejected by Parse.IsValid, such as one with a zero start price, yields
            // 0.
            double result = EndPoint.YPrice / StartPoint.YPrice;

            if (Parse.IsValid(result))
            {
                return result - 1;
            }
            return 0;
        }

        private void ResetSeries()
        {
            _series = null;
        }

        private Series GetSeries()
        {
            object series;
            // On the main panel the series is the main symbol's series of the selected SeriesType;
            // on any other panel it is the panel's main indicator, and SeriesType has no effect.
            if (Panel.IsMain)
            {
                series = this.Chart.GetSeries(this.Chart.MainSymbol, this.SeriesType);
            }
            else
            {
                series = Panel.GetMainIndicator();
            }
            return (Series)series;
        }
        #endregion
    }
}
