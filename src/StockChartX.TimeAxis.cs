using System;
using System.Collections.Generic;

namespace JalvaDor
{
    /// <summary>
    /// The time axis: the records of the main series, each in a slot of <see cref="IntervalWidth"/>
    /// pixels, the last ones in view up to <see cref="LastVisibleRecord"/>. Record positions are
    /// counted from the first record in view; pixels are canvas pixels of the panels.
    /// </summary>
    public partial class StockChartX
    {
        private const int DefaultIntervalWidth = 8;
        private const int MinIntervalWidth = 1;
        private const int MaxIntervalWidth = 60;
        private static readonly IList<DateTime> NoTimeStamps = new DateTime[0];

        private int _intervalWidth = DefaultIntervalWidth;

        /// <summary>
        /// The width of one record's slot in pixels: a bar and the space beside it.
        /// </summary>
        public int IntervalWidth
        {
            get { return _intervalWidth; }
            set { _intervalWidth = Math.Max(MinIntervalWidth, Math.Min(MaxIntervalWidth, value)); }
        }

        /// <summary>
        /// The width of a bar in pixels: its slot less a quarter of it for the space.
        /// </summary>
        public int BarWidth
        {
            get { return Math.Max(1, IntervalWidth - Math.Max(1, IntervalWidth / 4)); }
        }

        public ZoomLevel ZoomLevel
        {
            get { return new ZoomLevel(IntervalWidth, BarWidth); }
        }

        /// <summary>
        /// The width the records are laid out in: the main panel's canvas, or the maximized panel's
        /// while the main panel is hidden.
        /// </summary>
        public double PaintableWidth
        {
            get { return (MaximizedPanel ?? _panelsContainer.Panels[0]).RootCanvas.ActualWidth; }
        }

        /// <summary>
        /// How many records the width holds.
        /// </summary>
        public int VisibleRecordCount
        {
            get { return (int)(PaintableWidth / IntervalWidth); }
        }

        public IList<DateTime> TimeStamps
        {
            get { return MainSeries == null ? NoTimeStamps : MainSeries.TimeStamps; }
        }

        public DateTime? GetTimeStampByIndex(int index, bool notNullOnly)
        {
            var timeStamps = notNullOnly && MainSeries != null ? MainSeries.TimeStampsNotNullOnly : TimeStamps;
            return index >= 0 && index < timeStamps.Count ? timeStamps[index] : (DateTime?)null;
        }

        /// <summary>
        /// The middle of the slot of the record <paramref name="record"/> places after the first in
        /// view; on a whole pixel unless <paramref name="exact"/>.
        /// </summary>
        public double GetXPixel(double record, bool exact = false)
        {
            var x = (record + 0.5) * IntervalWidth;
            return exact ? x : Math.Floor(x);
        }

        /// <summary>
        /// The record, counted from the first in view, whose slot holds the pixel.
        /// </summary>
        public int GetReverseX(double x)
        {
            return (int)Math.Floor(x / IntervalWidth);
        }
    }
}
