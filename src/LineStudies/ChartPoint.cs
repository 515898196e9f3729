/*
 * Keeps one chart point in two coordinate systems at once: pixels (XPixel, YPixel) and data
 * (XDateTime, YPrice). Each setter stores its value and recomputes the partner coordinate through
 * the owning ChartPanel and StockChartX. Pixels snap to a bar and its date. Dates outside the
 * loaded series either append records, use a lazily built ChartVirtualPoint, or fall back to
 * off-screen X bounds. Only the date and price are serialized, compared and copied; pixels are
 * always derived from them again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security;
using System.Windows;
using JalvaDor.Extensions;
using JalvaDor.Serialization;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    [DebuggerDisplay("XPixel={XPixel}; YPixel={YPixel}; XDate={XDateTime.ToString()}; YPrice={YPrice}")]
    public class ChartPoint : ICloneable<ChartPoint>, INotifyPropertyChanged, ISerializer<Serialization.DataObjects.ChartPoint>, IEquatable<ChartPoint>
    {
        /// <summary>
        /// These bounds are set from the virtual screen size. GetXPixel returns MinimumXPixel or
        /// MaximumXPixel for dates outside the series that it cannot place.
        /// </summary>
        public static readonly double MaximumXPixel;
        public static readonly double MaximumYPixel;
        public static readonly double MinimumXPixel;
        public static readonly double MinimumYPixel;
        private DateTime _xDateTime;
        private ChartVirtualPoint _chartVirtualPoint;
        private ChartPanel _chartPanel;
        private StockChartX _chart;
        private double _xPixel;
        private double _yPixel;
        private double _yPrice;
        private bool _virtualPoint;
        
        protected ChartVirtualPoint ChartVirtualPoint
        {
            // The virtual point is created on first use, so points that never need it allocate
            // nothing.
            get { return _chartVirtualPoint ?? (_chartVirtualPoint = new ChartVirtualPoint(_chartPanel)); }
        }

        #region Public Properties

        [SecuritySafeCritical]
        static ChartPoint()
        {
            // Read once per process; a negated width gives the matching lower bound.
            MaximumXPixel = SystemParameters.VirtualScreenWidth;
            MaximumYPixel = SystemParameters.VirtualScreenHeight;
            MinimumXPixel = SystemParameters.VirtualScreenWidth * -1;
            MinimumYPixel = SystemParameters.VirtualScreenHeight * -1;
        }

        public ChartPoint(ChartPanel panel)
        {
            // With no panel the point stays unbound. The setters then skip conversion, leave the
            // stored values unchanged and still raise notifications.
            if (panel == null)
            {
                return;
            }
            _chartPanel = panel;
            _chart = _chartPanel.Chart;
            _xPixel = 0;
            _yPixel = 0;
            _xDateTime = DateTime.MinValue;
            _yPrice = 0;
        }

        public double XPixel
        {
            get { return _xPixel; }
            set
            {
                if (_xPixel == value)
                {
                    return;
                }
                if (_chartPanel != null)
                {
                    _xPixel = value;
                    // GetXDateTime snaps the pixel by ref to the exact pixel of the resolved bar.
                    // The stored _xPixel can therefore differ from the assigned value.
                    _xDateTime = GetXDateTime(ref _xPixel);
                }
                OnPropertyChanged("XPixel");
                OnPropertyChanged("XDateTime");
            }
        }

        public DateTime XDateTime
        {
            get { return _xDateTime; }
            set
            {
                // Notifications below fire even when the date is unchanged.
                if (_xDateTime != value)
                {
                    SetXDateTime(value);
                }
                OnPropertyChanged("XDateTime");
                OnPropertyChanged("VirtualPoint");
            }
        }

        public double YPixel
        {
            get { return _yPixel; }
            set
            {
                // Unlike XPixel, this setter raises notifications even when the value is equal.
                if (_yPixel != value && _chartPanel != null)
                {
                    _yPixel = value;
                    _yPrice = GetYPrice(_yPixel);
                }
                OnPropertyChanged("YPixel");
                OnPropertyChanged("YPrice");
            }
        }

        public double YPrice
        {
            get { return _yPrice; }
            set
            {
                if (_yPrice != value && _chartPanel != null)
                {
                    _yPrice = value;
                    // The virtual point is reset before the pixel is recomputed, the same order
                    // SetXDateTime uses.
                    ResetVirtualPoint();
                    _yPixel = GetYPixel(_yPrice);
                }
                OnPropertyChanged("YPrice");
                OnPropertyChanged("YPixel");
            }
        }

        public bool IsValidPoint
        {
            get
            {
                // True when the chart holds a value at the bar index found for the stored date.
                var index = _chart.GetTimeStampIndex(_xDateTime);
                var value = _chart.GetValueByIndex(index, false);
                return value.HasValue();
            }
        }

        public int Index
        {
            get { return _chart.GetTimeStampIndex(_xDateTime); }
        }

        public bool VirtualPoint
        {
            get { return _virtualPoint; }
            set { _virtualPoint = value; }
        }

        #endregion

        #region Methods

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Keeps the price and recomputes only the pixel from the panel's current mapping.
        /// </summary>
        public void ForceUpdateYPrice()
        {
            if (_chartPanel != null)
            {
                _yPixel = GetYPixel(_yPrice);
            }
            OnPropertyChanged("YPrice");
            OnPropertyChanged("YPixel");
        }

        /// <summary>
        /// Writes both X values directly with no conversion, so the caller must pass a consistent
        /// pixel/date pair.
        /// </summary>
        public void ForceUpdateXAxis(double xPixel, DateTime xDatetime)
        {
            _xPixel = xPixel;
            _xDateTime = xDatetime;
            OnPropertyChanged("XDateTime");
            OnPropertyChanged("XPixel");
        }

        /// <summary>
        /// Rebuilds both pixels from the data coordinates without raising PropertyChanged.
        /// GetXPixel may append records when the date lies past the last bar.
        /// </summary>
        public void UpdatePixel()
        {
            var xPixel = GetXPixel(_xDateTime);
            var yPixel = GetYPixel(_yPrice);
            if (_xPixel != xPixel)
            {
                _xPixel = xPixel;
            }
            if (_yPixel != yPixel)
            {
                _yPixel = yPixel;
            }
        }

        public void Reset()
        {
            // Goes through the setters, so the date and price are recomputed from pixel 0 as well,
            // and X may snap.
            XPixel = 0;
            YPixel = 0;
        }

        public Point ToPoint()
        {
            return new Point(XPixel, YPixel);
        }

        public ChartPoint Clone()
        {
            var chartPoint = new ChartPoint(_chartPanel);
            // VirtualPoint is copied first so that setting XDateTime can take the virtual branch
            // for dates before the first timestamp.
            chartPoint.VirtualPoint = VirtualPoint;
            chartPoint.XDateTime = XDateTime;
            chartPoint.YPrice = YPrice;
            return chartPoint;
        }

        public Serialization.DataObjects.ChartPoint Serialize(Serialization.DataObjects.ChartPoint serialized = null)
        {
            // Only data coordinates are stored; pixels come back through the setters in
            // Deserialize.
            return new Serialization.DataObjects.ChartPoint(XDateTime, YPrice);
        }

        public void Deserialize(Serialization.DataObjects.ChartPoint source)
        {
            // Building the value from Ticks yields a DateTime of Unspecified kind.
            XDateTime = new DateTime(source.XDateTime.Ticks);
            YPrice = source.YPrice;
        }


        public bool Equals(ChartPoint other)
        {
            if (other == null)
            {
                return false;
            }
            // Equality uses the date and an exact double comparison of price; pixels and
            // VirtualPoint are ignored.
            return (XDateTime.Equals(other.XDateTime)) && 
                (YPrice == other.YPrice);
        }

        #endregion

        #region Private Methods

        private void SetXDateTime(DateTime value)
        {
            if (_chartPanel == null)
            {
                return;
            }
            _xDateTime = value;
            ResetVirtualPoint();
            _xPixel = GetXPixel(_xDateTime);
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private double GetXPixel(DateTime xDatetime)
        {
            // A panel whose Max and Min are both 0 is treated as having no scale, and 0 is
            // returned.
            if ((_chartPanel == null) || (_chartPanel.Max == 0 && _chartPanel.Min == 0))
            {
                return 0;
            }
            var index = _chart.MainSeries.GetTimeStampIndex(xDatetime);
            // An index of -1 means the main series has no exact bar at this date.
            if (index == -1)
            {
                var firstTimeStamp = _chart.FirstTimeStamp;
                var lastTimeStamp = _chart.LastTimeStamp;
                if (xDatetime < firstTimeStamp)
                {
                    if (VirtualPoint)
                    {
                        return ChartVirtualPoint.GetVirtualXPixel(xDatetime);
                    }
                    return MinimumXPixel;
                }
                if (xDatetime > lastTimeStamp)
                {
                    // For a future date, records are appended up to it. If none are added, the
                    // point is pushed to MaximumXPixel off screen.
                    var added = _chart.AppendRecordsUntilSpecificDateTime(xDatetime);
                    if (added)
                    {
                        return _chartPanel.GetXPixelExact(_chart.GetIndexValidByDateTime(xDatetime), true);
                    }
                    return MaximumXPixel;
                }
                // The date lies inside the series but between bars, so the nearest valid index is
                // used.
                return _chartPanel.GetXPixelExact(_chart.GetIndexValidByDateTime(xDatetime), true);
            }
            return _chartPanel.GetXPixelExact(index, true);
        }

        private DateTime GetXDateTime(ref double xPixel)
        {
            if ((_chartPanel == null) || (_chartPanel.Max == 0 && _chartPanel.Min == 0))
            {
                xPixel = 0;
                return DateTime.MinValue;
            }
            var index = _chartPanel.GetReverseXExact(xPixel);
            // Past the last bar, enough records are appended to reach the index. For example,
            // LastValidIndex 99 and index 105 append 6 records.
            if (index > _chart.LastValidIndexWithGaps)
            {
                var newRecords = index - _chart.LastValidIndex;
                _chart.AppendRecords(newRecords);
            }
            // The index is passed by ref and may be moved to a valid bar. The pixel is then
            // recomputed from that bar, which gives the snapping.
            var xDatetime = _chart.GetDateTimeValidByIndex(ref index);
            xPixel = _chartPanel.GetXPixelExact(index, true);
            return xDatetime;
        }

        private double GetYPixel(double yPrice)
        {
            if ((_chartPanel == null) || (_chartPanel.Max == 0 && _chartPanel.Min == 0))
            {
                return 0;
            }
            return _chartPanel.GetYPixel(yPrice);
        }

        private double GetYPrice(double yPixel)
        {
            if ((_chartPanel == null) || (_chartPanel.Max == 0 && _chartPanel.Min == 0))
            {
                return 0;
            }
            return _chartPanel.GetYValue(yPixel);
        }

        private void ResetVirtualPoint()
        {
            // Returns early so a point that never used the virtual point does not create one just
            // to reset it.
            if (VirtualPoint == false && _chartVirtualPoint == null)
            {
                return;
            }
            ChartVirtualPoint.Reset();
        }

        #endregion
    }
}
