/*
 * Holds per-marker state for marker library support, covering coordinates, image, click handler,
 * grouping and host canvas, plus helpers that turn the chart's visible record range into
 * timestamps.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace JalvaDor.Markers
{
    public partial class MarkerBase
    {
        #region Maker Library support

        internal double MakerX;
        internal double MakerY;
        internal Image eventImage;
        internal BitmapSource _eventImage;
        internal MouseButtonEventHandler MouseClick;
        internal object iObject;
        internal string eventTitle;

        internal MarkerTypeEnum markerType;
        internal int row;
        internal MarkerPositionEnum markerPosition;
        internal List<Marker> markerListInGroup;
        internal Marker MarkerGroupHead;
        internal Canvas _panel;

        /// <summary>
        /// Timestamp of the first visible record, returned as-is even when it is null.
        /// </summary>
        protected DateTime? GetFirstVisibleDateTime(StockChartX ChartX)
        {
            return ChartX.GetTimeStampByIndex(ChartX.FirstVisibleRecord, false);
        }

        protected DateTime? GetLastVisibleDateTime(StockChartX ChartX)
        {
            // When the last visible record has no timestamp, the chart's LastTimeStamp is returned
            // instead.
            DateTime? lastVisible = ChartX.GetTimeStampByIndex(ChartX.LastVisibleRecord, false);
            if (!lastVisible.HasValue)
            {
                return ChartX.LastTimeStamp;
            }

            return lastVisible;
        }
        #endregion
    }
}
