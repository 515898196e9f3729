/*
 * Places marker images on a chart panel's root canvas for the dates currently in view. SetMarkers
 * takes the chart's markers of type Sequentials that fall inside the visible date window, ordered
 * by date. It resolves each date to a series data point, using intraday or daily rules, and builds
 * a pixel-positioned Marker for each one that resolves. DrawMarkers then lays out those images and
 * adds any that have no parent to the canvas. SetVisible either removes the images or rebuilds
 * them, and Dispose releases the markers and drops the references the collection holds.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Extensions;
using JalvaDor.LineStudies;

#endregion

namespace JalvaDor.Markers
{
    public partial class MarkerCollection : MarkerBase, IDisposableComponent
    {
        /// <summary>
        /// Replaced with a new ChartPoint on every AddMarker call, so it holds the point for the
        /// last marker processed until Dispose clears it.
        /// </summary>
        private ChartPoint _chartPoint;

        private Series markerSeries;
        private bool visible;

        public MarkerCollection(Series _series, int _markerMarginBottomPx, MarkerPositionEnum _markerPosition)
        {
            MarkersList = new List<Marker>();
            MarkerMarginBottomPx = _markerMarginBottomPx;
            MarkerPosition = _markerPosition;

            MarkerSeries = _series;
            // Starting visible lets the first SetMarkers call draw without a prior
            // SetVisible(true).
            Visible = true;
        }

        private int MarkerMarginBottomPx { get; set; }
        private MarkerPositionEnum MarkerPosition { get; set; }
        private List<Marker> MarkersList { get; set; }
        private Series MarkerSeries
        {
            get { return markerSeries; }
            set { markerSeries = value; }
        }
        /// <summary>
        /// Holds the most recently built Marker, which is also the last entry added to MarkersList.
        /// </summary>
        private Marker _marker { get; set; }
        private ChartPanel Panel
        {
            get
            {
                if (MarkerSeries != null)
                    return MarkerSeries.Panel;
                return null;
            }
        }

        private Canvas MarkerCanvas { get; set; }

        public bool Visible
        {
            get { return visible; }
            private set { visible = value; }
        }

        public bool Disposed
        {
            get; private set;
        }

        /// <summary>
        /// Each early return happens before ClearMarkerList, so a hidden state, a null marker list
        /// or an undeterminable visible window leaves the previously drawn markers untouched.
        /// </summary>
        public void SetMarkers()
        {
            if (!Visible)
                return;

            if (Panel.Chart.MarkerList == null)
                return;

            // RemoveMark and DrawMarkers both work against this canvas, so it must be set before
            // the list is cleared and redrawn.
            MarkerCanvas = Panel._rootCanvas;

            var firstDate = GetFirstVisibleDateTime(Panel.Chart);
            var lastDate = GetLastVisibleDateTime(Panel.Chart);

            if (!firstDate.HasValue)
                return;
            if (!lastDate.HasValue)
                return;

            ClearMarkerList();

            var markerData = Panel.Chart.MarkerList.Where(w => w.Date.Between(firstDate.Value, lastDate.Value) && w.Type == MarkerTypeEnum.Sequentials).OrderBy(o => o.Date);

            foreach (var marker in markerData.ToList())
            {
                AddMarker(Panel, marker);
            }

            DrawMarkers();
        }

        public void SetVisible(bool visible)
        {
            // Hiding removes images from the canvas but keeps the Marker objects in MarkersList;
            // they are replaced on the next SetMarkers or released by Dispose.
            Visible = visible;

            // очищаем маркеры на графике
            if (!Visible)
            {
                foreach (Marker marker in MarkersList.ToList())
                {
                    if (marker.ImageDrawing != null)
                        RemoveMark(marker.ImageDrawing);
                }


                return;
            }

            // Showing again rebuilds from the chart's marker list instead of re-adding the old
            // images.
            SetMarkers();
        }

        public ChartDataPoint GetDataPoint(DateTime date)
        {
            if (Panel.Chart.IsIntraday)
                return GetDataPointIntraday(date);

            return GetDataPointDaily(date);
        }

        public void Dispose()
        {
            if (Disposed) return;

            if (MarkersList != null)
            {

                foreach (IDisposable marker in MarkersList)
                {
                    (marker as Marker).Dispose();
                }

                MarkersList.Clear();
                MarkersList = null;
            }

            MarkerSeries = null;

            if (_marker != null)
                _marker.Dispose();

            MarkerCanvas = null;
            _chartPoint = null;
            Disposed = true;
        }

        private void ClearMarkerList()
        {
            // Iterates a copy so the list is not enumerated while images are being detached.
            foreach (Marker marker in MarkersList.ToList())
            {
                if (marker.ImageDrawing != null)
                    RemoveMark(marker.ImageDrawing);
            }

            MarkersList.Clear();
        }

        private void AddMarker(ChartPanel panel, Marker marker)
        {
            var text = marker.Text;

            // получаем точку данных для добавления на нее маркера
            var point = GetDataPoint(marker.Date);

            _chartPoint = new ChartPoint(panel);

            // An unresolved date adds nothing to MarkersList, so that marker is simply not drawn.
            if (point.IsNull)
                return;

            _chartPoint.XDateTime = point.Date;

            if (point.Value.HasValue())
                _chartPoint.YPrice = point.Value;

            // In Relative mode X uses the marker's own date, while Y keeps the matched data
            // point's price.
            if (MarkerPosition == MarkerPositionEnum.Relative)
                _chartPoint.XDateTime = marker.Date;

            var xPixel = _chartPoint.XPixel;

            // In Absolute mode Y is the fixed margin, which DrawMarkers applies as a distance from
            // the canvas bottom rather than the top.
            var yPixel = MarkerPosition == MarkerPositionEnum.Absolute
                ? MarkerMarginBottomPx
                : _chartPoint.YPixel;

            _marker = new Marker(xPixel, yPixel, _chartPoint.YPixel.HasValue(), text);
            _marker.SetImage(false, marker);

            MarkersList.Add(_marker);
        }

        /// <summary>
        /// Gets the data point for an intraday period.
        /// </summary>
        /// <param name="date">The date.</param>
        private ChartDataPoint GetDataPointIntraday(DateTime date)
        {
            // если нужно игнорировать часы-минуты-секунды,
            // то сравниваем данные без учета времени торгов
            if (Panel.Chart.IgnoreTradePeriods)
                return MarkerSeries.GetDataPoint(date.Date);

            // Uses the earliest-starting checked trade period. For example, a marker at midnight
            // with that period starting at 10:00 is looked up at 10:00 the same day.
            var ttimeConfig = Panel.Chart.TradePeriodsConfig
                .Where(x => x.IsChecked)
                .OrderBy(x => x.StartPeriod.TimeOfDay)
                .FirstOrDefault();

            // With no checked trade period there is no time to align to, so the marker is dropped.
            if (ttimeConfig == null)
                return ChartDataPoint.NullPoint;

            date = date.Add(ttimeConfig.StartPeriod.TimeOfDay);

            return MarkerSeries.GetDataPoint(date);
        }

        private ChartDataPoint GetDataPointDaily(DateTime date)
        {
            ChartDataPoint point = ChartDataPoint.NullPoint;

            point = MarkerSeries.GetDataPoint(date.Date);

            if (point.HasValue)
                return point;

            // Second exact try, twelve days later. For example, a marker on the 3rd is retried on
            // the 15th.
            DateTime upper = date.Date.AddDays(12);

            point = MarkerSeries.GetDataPoint(upper.Date);

            if (point.HasValue)
                return point;

            // Only weekly and monthly charts go on to the nearest-date search.
            if (Panel.Chart.PeriodType != PeriodType.Weekly && Panel.Chart.PeriodType != PeriodType.Monthly)
                return ChartDataPoint.NullPoint;

            DateTime found;
            DateTime foundUpper;

            // если дата маркера не нашлась, ищем ближайшую до нее
            if (!Utils.GetAproximateDateTime(date, MarkerSeries.TimeStampsArray, out found, out foundUpper))
                return ChartDataPoint.NullPoint;

            // The nearest match is accepted only if it falls in the marker's month and year.
            // Otherwise the upper candidate must satisfy the same test, or the marker is dropped.
            if (found.Month == date.Month && found.Year == date.Year)
                return MarkerSeries.GetDataPoint(found);

            if (foundUpper.Month != date.Month)
                return ChartDataPoint.NullPoint;
            if (foundUpper.Year != date.Year)
                return ChartDataPoint.NullPoint;

            return MarkerSeries.GetDataPoint(foundUpper);
        }

        private void DrawMarkers()
        {
            for (int i = 0; i < MarkersList.Count; i++)
            {
                Marker marker = MarkersList[i];
                // A marker without an image (no skin image for its kind) has nothing to place.
                if (marker.ImageDrawing == null)
                    continue;
                // Subtracting half the image width centres the image on the marker's X pixel.
                Canvas.SetLeft(marker.ImageDrawing, marker.PixelX - marker.ImageDrawing.Width / 2);

                if (MarkerPosition == MarkerPositionEnum.Absolute)
                    Canvas.SetBottom(marker.ImageDrawing, marker.PixelY);
                else
                    Canvas.SetTop(marker.ImageDrawing, marker.PixelY);

                Canvas.SetZIndex(marker.ImageDrawing, ZIndexConstants.Markers);

                if (marker.ImageDrawing != null)
                {
                    // Images already on the canvas keep their parent and only receive the new
                    // position set above, so none is added twice.
                    if (marker.ImageDrawing.Parent != null)
                        continue;

                    MarkerCanvas.Children.Add(marker.ImageDrawing);
                }
            }
        }

        private void RemoveMark(Image image)
        {
            // Does nothing before SetMarkers has captured a canvas, or after Dispose has cleared
            // it.
            if (MarkerCanvas == null || image == null) return;
            MarkerCanvas.Children.Remove(image);
        }
    }
}
