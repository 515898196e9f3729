/*
 * Supplies a dependent series' values for drawing and scaling, and fills the first and last
 * visible slots with points interpolated between the series' nearest valued timestamps when it has
 * no value there. The view's edges come from the main series' own SeriesDataPaint through
 * MainDataPaint, so every instance measures against the same cached visible points. GetPoint and
 * GetMinMaxInterpolation read FirstValidPoint and LastValidPoint; GetMinMaxInterpolation refreshes
 * them first, and Reset empties the caches so the next read recomputes them.
 */
using System;
using JalvaDor.Extensions;

namespace JalvaDor
{
    public abstract class BaseDataPaint<T> : IDataPaint
        where T : Series
    {
        #region Fields
        /// <summary>
        /// Cache for FirstVisiblePoint with the record index it was read at; Int32.MinValue marks
        /// that no index has been read yet.
        /// </summary>
        private ChartDataPoint _firstVisiblePoint = ChartDataPoint.NullPoint;
        private int _firstVisibleRecord = Int32.MinValue;
        private ChartDataPoint _lastVisiblePoint = ChartDataPoint.NullPoint;
        private int _lastVisibleRecord = Int32.MinValue;
        [CLSCompliant(false)]
        protected ChartPanel _panel;
        [CLSCompliant(false)]
        protected StockChartX _chart;
        [CLSCompliant(false)]
        protected T _series;
        private SeriesDataPaint _mainDataPaint = null;
        #endregion

        #region Properties
        /// <summary>
        /// Resolved from the chart's main series on first use and then kept; the as-cast gives null
        /// if that DataPaint is not a SeriesDataPaint.
        /// </summary>
        protected SeriesDataPaint MainDataPaint
        {
            get
            {
                if (_mainDataPaint == null)
                    _mainDataPaint = _chart.MainSeries.DataPaint as SeriesDataPaint;
                return _mainDataPaint;
            }
        }
        protected ChartDataPoint FirstVisiblePoint
        {
            get
            {
                // Re-read when empty or when the chart has scrolled; e.g. FirstVisibleRecord
                // moving from 40 to 41 fetches the main series point at record 41.
                if (_firstVisiblePoint.IsNull || _chart.FirstVisibleRecord != _firstVisibleRecord)
                {
                    _firstVisibleRecord = _chart.FirstVisibleRecord;
                    _firstVisiblePoint =
                        _chart.MainSeries.GetDataPoint(_chart.MainSeries.GetTimeStampByIndex(_firstVisibleRecord, false));
                }
                return _firstVisiblePoint;
            }
        }
        protected ChartDataPoint LastVisiblePoint
        {
            get
            {
                // EndIndex is treated as exclusive, so EndIndex 100 caches the main point at
                // record 99.
                if (_lastVisiblePoint.IsNull || _lastVisibleRecord != _chart.EndIndex - 1)
                {
                    _lastVisibleRecord = _chart.EndIndex - 1;
                    _lastVisiblePoint =
                        _chart.MainSeries.GetDataPoint(_chart.MainSeries.GetTimeStampByIndex(_lastVisibleRecord, false));
                }
                return _lastVisiblePoint;
            }
        }
        ChartDataPoint  _firstValidPoint;
        public virtual ChartDataPoint FirstValidPoint
        {
            get { return _firstValidPoint; }

            protected set { _firstValidPoint = value; }
        }
        public virtual ChartDataPoint LastValidPoint
        {
            get { return _lastValidPoint; }

            protected set { _lastValidPoint = value; }
        }
        ChartDataPoint _lastValidPoint; 
        #endregion

        #region Constructor
        /// <summary>
        /// The series must already sit on a chart panel, since both the panel and the chart are
        /// read from it; both edge points start empty.
        /// </summary>
        public BaseDataPaint(T series)
        {
            _series = series;
            _panel = series._chartPanel;
            _chart = series._chartPanel.Chart;
            FirstValidPoint = ChartDataPoint.NullPoint;
            LastValidPoint = ChartDataPoint.NullPoint;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true only with a usable value: the series' own value at the chart timestamp for
        /// index, or, when that is missing at StartIndex or EndIndex - 1, the interpolated edge
        /// point. A negative index, or one with no timestamp, gives false with DateTime.MinValue
        /// and NaN.
        /// </summary>
        public virtual bool GetPoint(int index, out DateTime date, out double value)
        {
            date = DateTime.MinValue;
            value = double.NaN;
            DateTime? tmpDate = _chart.GetTimeStampByIndex(index, false);
            if (tmpDate.HasValue)
            {
                if (index >= 0)
                {
                    date = tmpDate.Value;
                    value = _series[date];
                    if (value.HasValue())
                        return true;
                }
                else
                    return false;
                // Only the two edge slots get a fill-in; a missing value at any other index
                // returns false with the date still set.
                if (index == _chart.StartIndex)
                {
                    // The cached edge is passed back in so InterpolatePoint can reuse it when it
                    // is already an interpolated point at this date.
                    FirstValidPoint = InterpolatePoint(MainDataPaint.FirstVisiblePoint, FirstValidPoint);
                    value = FirstValidPoint.Value;
                    date = FirstValidPoint.Date;
                }
                else if (index == _chart.EndIndex - 1)
                {
                    LastValidPoint = InterpolatePoint(MainDataPaint.LastVisiblePoint, LastValidPoint);
                    value = LastValidPoint.Value;
                    date = LastValidPoint.Date;
                }
                return value.HasValue();
            }
            return false;
        }

        /// <summary>
        /// Each edge is recomputed when unset, when its date no longer matches the main series'
        /// visible edge, or when the date matches but its type is neither Interpolation nor the
        /// default; otherwise the cached point stays.
        /// </summary>
        public virtual void InterpolatePoints()
        {
            if (FirstValidPoint == null || FirstValidPoint.IsNull)
            {
                FirstValidPoint = InterpolatePoint(MainDataPaint.FirstVisiblePoint, FirstValidPoint);
            }
            else if (!Utils.CompareTimeStamps(MainDataPaint.FirstVisiblePoint.Date, FirstValidPoint.Date))
            {
                FirstValidPoint = InterpolatePoint(MainDataPaint.FirstVisiblePoint, FirstValidPoint);
            }
            else if (Utils.CompareTimeStamps(MainDataPaint.FirstVisiblePoint.Date, FirstValidPoint.Date))
            {
                if (FirstValidPoint.Type != ChartPointType.Interpolation && FirstValidPoint.Type != default(ChartPointType))
                {
                    FirstValidPoint = InterpolatePoint(MainDataPaint.FirstVisiblePoint, FirstValidPoint);
                }
            }
            if (LastValidPoint == null || LastValidPoint.IsNull)
            {
                LastValidPoint = InterpolatePoint(MainDataPaint.LastVisiblePoint, LastValidPoint);
            }
            else if (!Utils.CompareTimeStamps(MainDataPaint.LastVisiblePoint.Date, LastValidPoint.Date))
            {
                LastValidPoint = InterpolatePoint(MainDataPaint.LastVisiblePoint, LastValidPoint);
            }
            else if (Utils.CompareTimeStamps(MainDataPaint.LastVisiblePoint.Date, LastValidPoint.Date))
            {
                if (LastValidPoint.Type != ChartPointType.Interpolation && LastValidPoint.Type != default(ChartPointType))
                {
                    LastValidPoint = InterpolatePoint(MainDataPaint.LastVisiblePoint, LastValidPoint);
                }
            }
        }

        /// <summary>
        /// Widens the caller's range with the two edge values, treating NaN inputs as no bound.
        /// E.g. min 10 and max 20 with a first edge of 25 and no last edge give min 10, max 25 and
        /// true.
        /// </summary>
        public bool GetMinMaxInterpolation(ref double minValue, ref double maxValue)
        {
            double minDependent = double.MaxValue;
            double maxDependent = double.MinValue;
            if (minValue.HasValue())
                minDependent = minValue;
            if (maxValue.HasValue())
                maxDependent = maxValue;
            InterpolatePoints();
            if (FirstValidPoint.HasValue)
            {
                if (FirstValidPoint.Value < minDependent)
                {
                    minDependent = FirstValidPoint.Value;
                }
                if (FirstValidPoint.Value > maxDependent)
                {
                    maxDependent = FirstValidPoint.Value;
                }
            }
            if (LastValidPoint.HasValue)
            {
                if (LastValidPoint.Value < minDependent)
                {
                    minDependent = LastValidPoint.Value;
                }
                if (LastValidPoint.Value > maxDependent)
                {
                    maxDependent = LastValidPoint.Value;
                }
            }
            // double.MaxValue and double.MinValue mark an unset bound, so if either side is still
            // unset both become NaN and the range is dropped.
            if (minDependent == double.MaxValue || maxDependent == double.MinValue)
            {
                minValue = maxValue = double.NaN;
                return false;
            }
            else
            {
                minValue = minDependent;
                maxValue = maxDependent;
            }
            return true;
        }

        /// <summary>
        /// Only the points are emptied; the cached record indexes can stay, because an empty point
        /// alone forces a re-read.
        /// </summary>
        public void Reset()
        {
            FirstValidPoint = ChartDataPoint.NullPoint;
            _firstVisiblePoint = ChartDataPoint.NullPoint;
            LastValidPoint = ChartDataPoint.NullPoint;
            _lastVisiblePoint = ChartDataPoint.NullPoint;
        }

        /// <summary>
        /// When the series has no value at the main point's date, the two timestamps
        /// Utils.GetAproximateDateTime picks from the series' non-null timestamps feed
        /// Utils.Interpolate, and the result is typed Interpolation. If none are found, the fetched
        /// point is returned without a value.
        /// </summary>
        protected virtual ChartDataPoint InterpolatePoint(ChartDataPoint mainPoint, ChartDataPoint dependentPoint)
        {
            // An interpolated or default-type point already at this date is reused as it is; when
            // the dates differ, the point is fetched again for the main series date.
            if (!Utils.CompareTimeStamps(mainPoint.Date, dependentPoint.Date)
                || !(dependentPoint.Type == ChartPointType.Interpolation || dependentPoint.Type == default(ChartPointType)))
            {
                dependentPoint = ChartDataPoint.NullPoint;
                DateTime date = mainPoint.Date;
                dependentPoint = _series.GetDataPoint(date);
                if (!dependentPoint.Value.HasValue())
                {
                    DateTime rightTimeStamp = DateTime.MinValue;
                    DateTime leftTimeStamp = DateTime.MinValue;
                    if (Utils.GetAproximateDateTime(date, _series.TimeStampsNotNullOnly, out leftTimeStamp, out rightTimeStamp))
                    {

                        object rightPoint = _series.GetDataPoint(rightTimeStamp);
                        object leftPoint = _series.GetDataPoint(leftTimeStamp);
                        // Positions are main-series record indexes rather than times, so the value
                        // is placed by where each timestamp falls among the main series' records.
                        int rightIndex = _chart.MainSeries.GetTimeStampIndex(rightTimeStamp);
                        int leftIndex = _chart.MainSeries.GetTimeStampIndex(leftTimeStamp);
                        double dependentY = (rightPoint as ChartDataPoint).Value;
                        double mainY = (leftPoint as ChartDataPoint).Value;
                        int mainIndex = _chart.MainSeries.GetTimeStampIndex(date);
                        double y = Utils.Interpolate(rightIndex, leftIndex, dependentY, mainY, mainIndex);
                        dependentPoint = new ChartDataPoint(date, y);
                        dependentPoint.Type = ChartPointType.Interpolation;
                    }
                }
            }
            return dependentPoint;
        }
        #endregion
    }
}
