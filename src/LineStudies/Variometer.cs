/*
 * Implements a measuring ruler that the user drags across the chart. It shows the price change,
 * percent change, highest high and lowest low inside the span, the bar count and the average bar
 * value. Setting Active arms the chart to place this study and starts a manual crosshair.
 * StartPaint, Painting and EndPaint then follow the mouse, and each step calls Update. Update
 * snaps both ends onto the magnetic series and pushes every derived value into the VectorShape's
 * Line and Grid. The high, low, count and average are cached against the start and end dates. The
 * snapping series is resolved lazily and dropped whenever the panel or MagneticBar changes.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Controls;
using JalvaDor.Extensions;
using JalvaDor.PaintObjects;

#endregion

namespace JalvaDor.LineStudies {
    public partial class Variometer : LineStudy {
        /// <summary>
        /// Pack URI of the cursor resource; the Cursor getter loads it once and caches the result.
        /// </summary>
        private const string _uriVariometerCursor = "pack://application:,,,/JalvaDor.StockChartX;component/Themes/Cursor/Variometer.cur";

        private DateTime _barStartDate;
        /// <summary>
        /// Overlay label count seen on the previous Update; it starts at 0, so the label height is
        /// only touched once labels appear or their count changes.
        /// </summary>
        private int _lastOverlayLabelsCount;
        private bool _active;
        /// <summary>
        /// The drawn ruler: Line holds the endpoints and prices, and Grid shows the computed
        /// figures. It stays null until CreatePaint runs.
        /// </summary>
        private VectorShape _ruler;
        private DateTime _barEndDate;
        private int _barNumber;
        private double _barAverage;
        private DateTime _lowerStartDate;
        private DateTime _lowerEndDate;
        private ChartDataPoint _lowerDataPoint;
        private DateTime _higherStartDate;
        private DateTime _higherEndDate;
        private ChartDataPoint _higherDataPoint;
        private SeriesTypeOHLC _magneticBar;
        private Series _magneticSeries;
        private SimpleMovingAverage _simpleMovingAverage;
        private Cursor _variometerCursor;

        /// <summary>
        /// Created on first use and reused by every average calculation, which resets its Periods
        /// and Source each time.
        /// </summary>
        protected SimpleMovingAverage SimpleMovingAverage =>
            _simpleMovingAverage ?? (_simpleMovingAverage = new SimpleMovingAverage());

        /// <summary>
        /// High and low extremes always come from the chart-wide high and low series, whichever
        /// panel the ruler is on.
        /// </summary>
        protected Series HighSeries => Chart.HighSeries;
        protected Series LowSeries => Chart.LowSeries;
        protected Series CloseSeries => Chart.CloseSeries;

        /// <summary>
        /// GetSeries can return null, and a null result is not cached, so the lookup is retried on
        /// each read until a series is found.
        /// </summary>
        protected Series MagneticSeries => _magneticSeries ?? (_magneticSeries = GetSeries());

        public override Cursor Cursor {
            get {
                // The cursor is loaded only once. If the resource yields no stream, the base
                // cursor is cached instead, so the load is not retried.
                if (_variometerCursor == null) {
                    var resourceInfo = Application.GetResourceStream(new Uri(_uriVariometerCursor));

                    if (resourceInfo?.Stream != null)
                        _variometerCursor = new Cursor(resourceInfo.Stream);

                    if (_variometerCursor == null)
                        _variometerCursor = base.Cursor;
                }

                return _variometerCursor;
            }
        }

        public override string Name => _studyType.ToStringCulture();

        public bool Active {
            get => _active;
            set {
                if (_active == value)
                    return;

                _active = value;
                // The chart and cursor are switched before listeners are notified, so handlers see
                // the new mode already applied.
                ActiveChanged();
                OnPropertyChanged(nameof(Active));
            }
        }

        public SeriesTypeOHLC MagneticBar {
            get => _magneticBar;
            set {
                if (_magneticBar == value)
                    return;

                // The cached series is dropped before the new type is stored, so the next
                // MagneticSeries read resolves with the new bar type.
                ResetMagneticSeries();
                _magneticBar = value;
            }
        }

        public override Brush DefaultColor => ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Traces, Chart);

        public Brush VariometerLine => ResourceColorScheme.Get(ResourceColorScheme.ColorKey.VariometerLine, Chart);

        public Brush VariometerGrid => ResourceColorScheme.Get(ResourceColorScheme.ColorKey.VariometerGrid, Chart);

        /// <summary>
        /// Null until CreatePaint has built the ruler.
        /// </summary>
        public override UIElement Element => _ruler?.Line;

        public ChartDataPoint LowerDataPoint {
            get {
                // The cache is rebuilt when nothing is stored yet or either endpoint date has
                // moved since the last search.
                if (!_lowerDataPoint.HasValue || _lowerStartDate != StartPoint.XDateTime || _lowerEndDate != EndPoint.XDateTime)
                    _lowerDataPoint = GetHigherLowerDataPoint(LowSeries, SearchType.Lower);

                _lowerStartDate = StartPoint.XDateTime;
                _lowerEndDate = EndPoint.XDateTime;

                return _lowerDataPoint;
            }
        }

        public ChartDataPoint HigherDataPoint {
            get {
                if (!_higherDataPoint.HasValue || _higherStartDate != StartPoint.XDateTime || _higherEndDate != EndPoint.XDateTime) {
                    _higherDataPoint = GetHigherLowerDataPoint(HighSeries, SearchType.Higher);
                    _higherStartDate = StartPoint.XDateTime;
                    _higherEndDate = EndPoint.XDateTime;
                }

                return _higherDataPoint;
            }
        }

        public int BarNumber {
            get {
                // The stored dates are only written after a completed average. Zero-length,
                // unmatched or empty spans therefore recompute on every read.
                if (_barStartDate != StartPoint.XDateTime || _barEndDate != EndPoint.XDateTime) {
                    CalculateSimpleMovingAverage(MagneticSeries);
                }

                return _barNumber;
            }
        }

        public double BarAverage {
            get {
                if (_barStartDate != StartPoint.XDateTime || _barEndDate != EndPoint.XDateTime) {
                    CalculateSimpleMovingAverage(MagneticSeries);
                }

                return _barAverage;
            }
        }

        public Variometer(StockChartX chart) {
            // These seeds give the date-keyed caches nothing valid to reuse, so the first read of
            // each derived property computes it.
            _lowerDataPoint = ChartDataPoint.NullPoint;
            _lowerStartDate = DateTime.MinValue;
            _lowerEndDate = DateTime.MinValue;
            _higherDataPoint = ChartDataPoint.NullPoint;
            _higherStartDate = DateTime.MinValue;
            _higherEndDate = DateTime.MinValue;

            _barStartDate = DateTime.MinValue;
            _barEndDate = DateTime.MinValue;

            _studyType = StudyType.Variometer;
            _chartX = chart;
            CountByType = -1;
            TooltipEnabled = false;
            // Closing values are the default target for snapping and for the bar average.
            MagneticBar = SeriesTypeOHLC.Close;
        }

        public override void CreateContextMenu() {
            _menuCollection.Add(new MenuAction(CultureResource.LINE_STUDY_MENU_REMOVE_LINE_STUDY,
                (sender1, e1) => Active = false));
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_HELP,
                (sender, e) => _chartX.OpenHelp("stockchartx_variometer")));
        }

        public override void StartPaint(Point startPoint = default) {
            // Both ends are collapsed onto the press location, so the ruler starts with zero
            // length.
            ClearPoints();
            DrawAction = DrawWorFlow.Paint;
            Mouse.OverrideCursor = Cursor;

            StartLocation = startPoint;
            StartPoint.XPixel = StartLocation.X;
            StartPoint.YPixel = StartLocation.Y;

            EndPoint.XPixel = StartLocation.X;
            EndPoint.YPixel = StartLocation.Y;

            // CreatePaint must come before Update, because Update writes into the ruler without a
            // null check.
            CreatePaint();
            Update();

            // The crosshair is hidden while dragging; EndPaint turns it back on.
            Chart.EnabledCrossHair = false;
        }

        public override void Painting(Point currentPoint) {
            Mouse.OverrideCursor = Cursor;
            DrawAction = DrawWorFlow.Paint;
            // Only the end follows the mouse; the start pixels are re-applied from StartLocation
            // on every move.
            StartPoint.XPixel = StartLocation.X;
            StartPoint.YPixel = StartLocation.Y;

            EndPoint.XPixel = currentPoint.X;
            EndPoint.YPixel = currentPoint.Y;
            Update();
        }

        public override void EndPaint() {
            Update();
            Chart.EnabledCrossHair = true;
        }

        public override void UpdateDefaultColor() {
            // Does nothing before the ruler exists; the colours are applied when CreatePaint
            // builds it.
            if (_ruler == null)
                return;

            _ruler.Grid.Background = VariometerGrid;
            _ruler.Line.Stroke = VariometerLine;
        }

        public override void ShowDialog(bool doubleClick = true) {}

        public void Reload() {
            // Re-arms placement with the same steps as activating, without changing Active or
            // raising a notification.
            if (Active) {
                Chart.LineStudyToAdd = this;
                Mouse.OverrideCursor = Cursor;
                Chart.StartManualCrossHair();
            }
        }

        protected override void CreatePaint() {
            // The shape is built once per instance; later calls only re-attach it.
            if (_ruler == null) {
                _ruler = new VectorShape(true);

                _ruler.Line.Tag = this;
                _ruler.Line.StrokeThickness = 1;
                _ruler.Line.Stroke = VariometerLine;
                _ruler.Grid.Background = VariometerGrid;
                // White fill drawn at 10% opacity, via OpacityChild, behind the ruler.
                _ruler.Line.FillChild = new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FFFFFFFF"));

                _ruler.Line.OpacityChild = 0.1;
                System.Windows.Controls.Panel.SetZIndex(_ruler, ZIndexConstants.LineStudies1);
            }

            // Formats are copied each time the ruler is attached, so a re-attached ruler picks up
            // the current panel and chart settings.
            if (Parent != null && _ruler != null && !Parent.Children.Contains(_ruler)) {
                _ruler.DisplayFormatType = Panel.DisplayFormatType;
                _ruler.FormatPrice = Chart.DefaultNumericFormat;
                _ruler.FormatDate = Chart.DefaultDateTimeFormat;
                Parent.Children.Add(_ruler);
            }
        }

        protected override void ShowSelection(bool value = false) {}

        /// <summary>
        /// Left empty, so dragging or resizing a finished ruler has no effect; a new measurement is
        /// drawn instead.
        /// </summary>
        internal override void Move(Vector drag) {}

        internal override void Resize(Corner corner, Point newPosition) {}

        internal override void RemoveLineStudy() {
            // The ruler is detached from its parent before the base removal runs.
            if (Parent != null && _ruler != null && Parent.Children.Contains(_ruler))
                Parent.Children.Remove(_ruler);

            base.RemoveLineStudy();
        }

        internal override void SetChartPanel(ChartPanel chartPanel) {
            if (Panel != null && _ruler != null && Parent.Children.Contains(_ruler))
                Parent.Children.Remove(_ruler);

            base.SetChartPanel(chartPanel);
            // GetSeries depends on whether the panel is the main one, so the cached series must be
            // resolved again for the new panel.
            ResetMagneticSeries();
        }

        internal override void Update() {
            // Snapping comes first, so the line, the differences and the percentages all use
            // prices from the magnetic series. Snapping may also move a point's date to the
            // nearest bar.
            MagnetizePoint(StartPoint);
            MagnetizePoint(EndPoint);

            SetOverlayLabels();

            _ruler.Line.X1 = StartPoint.XPixel;
            _ruler.Line.Y1 = StartPoint.YPixel;
            _ruler.Line.X2 = EndPoint.XPixel;
            _ruler.Line.Y2 = EndPoint.YPixel;
            _ruler.Line.StartPrice = StartPoint.YPrice;
            _ruler.Line.EndPrice = EndPoint.YPrice;

            _ruler.Line.StartDate = StartPoint.XDateTime;
            _ruler.Line.EndDate = EndPoint.XDateTime;

            _ruler.Grid.DiffValue = CalculateDiffValue();
            _ruler.Grid.DiffPercentage = CalculateDiffPercentage();

            // Each of these reads uses the date-keyed caches, so repeated Updates with unchanged
            // dates skip the range searches.
            _ruler.Grid.HigherDateTime = HigherDataPoint.Date;
            _ruler.Grid.HigherValue = HigherDataPoint.Value;
            _ruler.Grid.LowerDateTime = LowerDataPoint.Date;
            _ruler.Grid.LowerValue = LowerDataPoint.Value;
            _ruler.Grid.DiffHigherLowerPercentage = CalculateDiffHigherLowerPercentage();

            _ruler.Grid.BarNumber = BarNumber;
            _ruler.Grid.BarAverage = BarAverage;

            if (Chart.ShowTableValues)
                Chart.HighLightRowTableValues(EndPoint.XDateTime);
        }

        private void SetOverlayLabels() {
            var overlayLabelsCount = Panel.OverlayLabels.Children.Count;

            // The height is only refreshed when the number of overlay labels changes.
            if (overlayLabelsCount == _lastOverlayLabelsCount)
                return;

            if (overlayLabelsCount > 0) {
                _ruler.OverlayLabelHeight = Panel.OverlayLabels.ActualHeight;
            } else {
                _ruler.OverlayLabelHeight = 0;
            }

            _lastOverlayLabelsCount = overlayLabelsCount;
        }

        private void ActiveChanged() {
            if (_active) {
                Chart.LineStudyToAdd = this;
                Mouse.OverrideCursor = Cursor;
                Chart.StartManualCrossHair();

                return;
            }

            // Deactivation undoes the activation steps and also removes the ruler from its panel.
            Chart.LineStudyToAdd = null;
            Mouse.OverrideCursor = null;
            RemoveLineStudy();
            Chart.StopManualCrossHair();
        }

        private void ClearPoints() {
            StartPoint.XPixel = 0;
            StartPoint.YPixel = 0;
            EndPoint.XPixel = 0;
            EndPoint.YPixel = 0;

            if (_ruler != null) {
                // The shape's coordinates are zeroed too, so a stale line does not flash before
                // the first Update.
                _ruler.Line.X1 = 0;
                _ruler.Line.Y1 = 0;
                _ruler.Line.X2 = 0;
                _ruler.Line.Y2 = 0;
            }
        }

        private ChartDataPoint GetAproximateDataPoint(Series series, DateTime targetDate, Round round) {
            // An exact timestamp match is returned as is. Otherwise the nearest non-null timestamp
            // on the requested side is used, and MinValue means there is none on that side.
            var value = series.GetDataPoint(targetDate);

            if (value.HasValue)
                return value; // data exists, return it

            DateTime upVal, downVal;
            if (!Utils.GetAproximateDateTime(targetDate, series.TimeStampsNotNullOnly, out downVal, out upVal)) {
                return ChartDataPoint.NullPoint;
            }

            if (round == Round.Up && upVal != DateTime.MinValue) {
                return series.GetDataPoint(upVal);
            }

            if (round == Round.Down && downVal != DateTime.MinValue) {
                return series.GetDataPoint(downVal);
            }

            return ChartDataPoint.NullPoint;
        }

        /// <summary>
        /// Used to put the two endpoint dates in time order, so dragging right to left gives the
        /// same result as left to right.
        /// </summary>
        private void SwapValues<T>(ref T v1, ref T v2) {
            var temp = v1;
            v1 = v2;
            v2 = temp;
        }

        /// <summary>
        /// Start is rounded up and end rounded down, which keeps the searched bars inside the
        /// dragged span.
        /// </summary>
        private ChartDataPoint GetHigherLowerDataPoint(Series series, SearchType searchType) {
            DateTime start, end;
            ChartDataPoint startDataPoint, endDataPoint;
            int startIndex, endIndex, totalBars;
            List<double> rangeValues, validValues;
            Nullable<DateTime> higherLowerDateTime = null;
            double higherLower = 0;

            // start point
            start = StartPoint.XDateTime;

            // end point
            end = EndPoint.XDateTime;

            // swap if required
            if (start > end)
                SwapValues(ref start, ref end);

            // find points for dates specified
            startDataPoint = GetAproximateDataPoint(series, start, Round.Up);
            endDataPoint = GetAproximateDataPoint(series, end, Round.Down);

            // find index using timestamp
            startIndex = series.GetTimeStampIndex(startDataPoint.Date);
            // Both indices come from the full timestamp list, which matches the AllValues slice
            // below.
            endIndex = series.GetTimeStampIndex(endDataPoint.Date);

            // same point, return a value
            if (startIndex == endIndex)
                return startDataPoint;

            // Example: indices 10 to 14 give 5 bars. If rounding leaves no bar between the ends,
            // e.g. start index 5 and end index 4, the count is 0 and the empty slice yields
            // NullPoint.
            totalBars = endIndex - startIndex + 1;

            // check if reachable
            if (totalBars < 0)
                return startDataPoint;

            // range of values
            rangeValues = series.AllValues.ToList().GetRange(startIndex, totalBars);
            validValues = new List<double>(rangeValues);
            // NaN gaps are dropped before Min and Max, so a gap can never be reported as the
            // extreme. If the whole range is NaN, the result is NullPoint.
            validValues.RemoveAll(IsNaN);

            if (validValues.Count <= 0)
                return ChartDataPoint.NullPoint;

            // we've got the range, search for higher/or lower
            if (searchType == SearchType.Lower)
                higherLower = validValues.Min();
            else
                higherLower = validValues.Max();

            // Searching the unfiltered slice keeps positions aligned with startIndex. LastIndexOf
            // picks the latest bar on ties: values [3,7,5,7,2] from index 10 give position 3, so
            // the bar is at index 13.
            int hiddenBars = rangeValues.LastIndexOf(higherLower) + startIndex;
            higherLowerDateTime = series.GetTimeStampByIndex(hiddenBars);

            return new ChartDataPoint(higherLowerDateTime.GetValueOrDefault(), higherLower);
        }

        private static bool IsNaN(double value) {
            return double.IsNaN(value);
        }

        private void CalculateSimpleMovingAverage(Series series) {
            ChartDataPoint startDataPoint, endDataPoint;
            int startIndex, endIndex, totalBars;
            List<double> rangeValues;
            DateTime start, end;

            // start point
            start = StartPoint.XDateTime;

            // end point
            end = EndPoint.XDateTime;

            if (start.CompareTo(end) > 0)
                SwapValues(ref start, ref end);

            // A zero-length span shows 0 bars and a 0 average.
            if (start == end) {
                _barNumber = 0;
                _barAverage = 0d;
                return;
            }

            // find points for dates specified
            startDataPoint = GetAproximateDataPoint(series, start, Round.Up);
            endDataPoint = GetAproximateDataPoint(series, end, Round.Down);

            // With no bar on either side, the previous count and average are kept.
            if (startDataPoint.IsNull)
                return;

            if (endDataPoint.IsNull)
                return;

            // find index using timestamp
            startIndex = series.DataCollection.GetIndexByTimeStamp(startDataPoint.Date, true);
            endIndex = series.DataCollection.GetIndexByTimeStamp(endDataPoint.Date, true);

            totalBars = endIndex - startIndex + 1;
            // Unlike the high/low search, this slices NotNullValues, so the indices are taken
            // among the values that are not null.
            rangeValues = series.NotNullValues.ToList().GetRange(startIndex, totalBars);

            if (rangeValues.Count <= 0) {
                _barNumber = 0;
                _barAverage = 0d;
                return;
            }

            // calculate...
            var sm = SimpleMovingAverage;

            // The period equals the slice length, so the single full window covers the whole span.
            // Example: values 10, 12 and 14 give 3 bars with an average of 12.
            sm.Periods = totalBars;
            sm.Source = new DoubleAdapterList(rangeValues);
            sm.Calculate();

            _barAverage = sm.MainResult[0];
            _barNumber = totalBars;
            // The endpoint dates are stored only here, which makes later reads of BarNumber and
            // BarAverage skip recalculation.
            _barStartDate = StartPoint.XDateTime;
            _barEndDate = EndPoint.XDateTime;
        }

        private double CalculateDiffValue() {
            // Both prices are already snapped by MagnetizePoint, so this is the change between
            // series values.
            return EndPoint.YPrice - StartPoint.YPrice;
        }

        private double CalculateDiffPercentage() {
            double percentage;

            // A fraction, not multiplied by 100: going from 100 to 110 gives 1.1, and the method
            // returns 0.1.
            percentage = EndPoint.YPrice / StartPoint.YPrice;

            // When Parse.IsValid rejects the ratio, 0 is returned instead.
            if (!Parse.IsValid(percentage))
                return 0;

            return percentage - 1;
        }

        private double CalculateDiffHigherLowerPercentage() {
            // Range of the span relative to its low: a high of 120 and a low of 100 give 0.2.
            var percentage = HigherDataPoint.Value / LowerDataPoint.Value;

            return Parse.IsValid(percentage)
                ? percentage - 1
                : 0;
        }

        private bool MagnetizePoint(ChartPoint point) {
            double newValue;
            var date = point.XDateTime;

            var series = MagneticSeries;

            if (series == null)
                return false;

            // An exact bar at the point's date only changes the price; the date is left as it is.
            newValue = series.GetValueByTimeStamp(date);

            if (newValue.HasValue()) {
                point.YPrice = newValue;
                return true;
            }

            // The fallback nearest non-null timestamp depends on the chart period type. When one
            // is found, the point's date is moved onto that bar.
            date = Utils.GetAproximateDateTime(date, series.TimeStampsNotNullOnly, Chart.PeriodType);

            if (date == DateTime.MinValue)
                return false;

            newValue = series.GetValueByTimeStamp(date);

            if (newValue.HasValue()) {
                point.XDateTime = date;
                point.YPrice = newValue;
                return true;
            }

            return false;
        }

        private void ResetMagneticSeries() {
            _magneticSeries = null;
        }

        private Series GetSeries() {
            object series = null;

            // On the main panel, the main symbol's series of the chosen bar type is used; other
            // panels use their main indicator. A result that is not a Series becomes null, and
            // points are then left unsnapped.
            if (Panel.IsMain) {
                series = Chart.GetSeries(Chart.MainSymbol, MagneticBar);
            } else {
                series = Panel.GetMainIndicator();
            }

            return series as Series;
        }

        /// <summary>
        /// Which side of a missing timestamp GetAproximateDataPoint falls back to.
        /// </summary>
        public enum Round {
            Up,
            Down,
        }
    }
}
