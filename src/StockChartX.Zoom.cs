using System;
using System.Collections.Generic;
using System.Windows;
using JalvaDor.Chart.EventArgs;
using JalvaDor.ModelObjects;

namespace JalvaDor
{
    /// <summary>
    /// Zoom and scroll: the width of the records' slots and the records in view, horizontally;
    /// the current panel's price scale, vertically. Each custom zoom (to an area) keeps the view it
    /// left on a stack, so that it can be undone.
    /// </summary>
    public partial class StockChartX
    {
        private readonly Stack<ZoomStack> _zoomStack = new Stack<ZoomStack>();

        /// <summary>
        /// Raised before a zoom out; a handler may cancel it.
        /// </summary>
        public event EventHandler<ZoomEventArgs> PreviewZoomOut;

        public bool CanJumpToLast
        {
            get { return LastVisibleRecord < RecordCount; }
        }

        public void OnPreviewZoomOut(ZoomEventArgs e)
        {
            var handler = PreviewZoomOut;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Widens the slots by <paramref name="steps"/> steps, a quarter of a slot each, keeping the
        /// records at the <paramref name="alignment"/> side (or in the middle) of the view in place.
        /// </summary>
        public void ZoomIn(int steps, HorizontalAlignment alignment)
        {
            Zoom(steps, alignment);
        }

        /// <summary>
        /// Narrows the slots by <paramref name="steps"/> steps, keeping the last record in view.
        /// </summary>
        public void ZoomOut(int steps)
        {
            Zoom(-steps, HorizontalAlignment.Right);
        }

        /// <summary>
        /// Drops the zooms kept, lays all the records out in the width (at the default slot width
        /// at most) and lets the price scales fit the values in view again.
        /// </summary>
        public void ResetZoom()
        {
            _zoomStack.Clear();
            IntervalWidth = PaintableWidth > 0 && RecordCount > 0 ? Math.Min(DefaultIntervalWidth, (int)(PaintableWidth / RecordCount)) : DefaultIntervalWidth;
            LastVisibleRecord = RecordCount;
            foreach (var panel in _panelsContainer.Panels)
            {
                panel.SetMaxMin(true);
            }

            Update(true);
        }

        /// <summary>
        /// Goes back to the view before the last custom zoom.
        /// </summary>
        public void UndoCustomZoom()
        {
            if (_zoomStack.Count == 0)
            {
                return;
            }

            var zoom = _zoomStack.Pop();
            IntervalWidth = zoom.IntervalWidth;
            LastVisibleRecord = Math.Min(zoom.LastVisibleRecord, RecordCount);
            Update(true);
        }

        public void ScrollLeft(int records, NavigationMode mode)
        {
            ScrollTo(LastVisibleRecord - records);
        }

        public void ScrollRight(int records, NavigationMode mode = NavigationMode.Step)
        {
            ScrollTo(LastVisibleRecord + records);
        }

        /// <summary>
        /// Moves the view back by <paramref name="periods"/> views' worth of records.
        /// </summary>
        public void ScrollPeriodLeft(int periods)
        {
            ScrollLeft(GetPeriodRecordsToBeScrolledToLeft(periods), NavigationMode.Period);
        }

        public void ScrollPeriodRight(int periods)
        {
            ScrollRight(GetPeriodRecordsToBeScrolledToRight(periods), NavigationMode.Period);
        }

        /// <summary>
        /// The records that <paramref name="periods"/> views hold, as far as there are records
        /// before the view.
        /// </summary>
        public int GetPeriodRecordsToBeScrolledToLeft(int periods)
        {
            return Math.Min(periods * VisibleRecordCount, FirstVisibleRecord);
        }

        public int GetPeriodRecordsToBeScrolledToRight(int periods)
        {
            return Math.Min(periods * VisibleRecordCount, RecordCount - LastVisibleRecord);
        }

        /// <summary>
        /// Moves the current panel's price scale up or down.
        /// </summary>
        public void VerticalScroll(bool up)
        {
            CurrentPanel.ScrollYScale(up);
        }

        private void Zoom(int steps, HorizontalAlignment alignment)
        {
            var width = Math.Max(MinIntervalWidth, Math.Min(MaxIntervalWidth, IntervalWidth + steps * Math.Max(1, IntervalWidth / 4)));
            if (width == IntervalWidth)
            {
                return;
            }

            var first = FirstVisibleRecord;
            var middle = (first + LastVisibleRecord) / 2;
            IntervalWidth = width;
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    ScrollTo(first + VisibleRecordCount);
                    break;
                case HorizontalAlignment.Right:
                    ScrollTo(LastVisibleRecord);
                    break;
                default:
                    ScrollTo(middle + VisibleRecordCount / 2);
                    break;
            }
        }

        /// <summary>
        /// Ends the view at <paramref name="lastVisibleRecord"/>, within the records: the first in
        /// view stays at the first record or after it, the last at the last record or before it.
        /// </summary>
        private void ScrollTo(int lastVisibleRecord)
        {
            LastVisibleRecord = Math.Max(Math.Min(VisibleRecordCount, RecordCount), Math.Min(lastVisibleRecord, RecordCount));
            Update(true);
        }
    }
}
