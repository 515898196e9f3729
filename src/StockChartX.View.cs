using System;

namespace JalvaDor
{
    /// <summary>
    /// What the painting follows: the records in view, the scales' changes and the last close.
    /// </summary>
    public partial class StockChartX
    {
        private int _lastVisibleRecord = -1;

        public int FirstVisibleRecord
        {
            get { return Math.Max(0, LastVisibleRecord - VisibleRecordCount); }
        }

        /// <summary>
        /// The record after the last in view; set to the record count, the view follows new records.
        /// </summary>
        public int LastVisibleRecord
        {
            get { return _lastVisibleRecord < 0 ? RecordCount : _lastVisibleRecord; }
            set { _lastVisibleRecord = value >= RecordCount ? -1 : value; }
        }

        /// <summary>
        /// The changes of the time scale since it was last laid out.
        /// </summary>
        public ScaleChangeType XScaleChange { get; set; }

        /// <summary>
        /// The main symbol's last close, which its label on the price scale shows.
        /// </summary>
        public double LastCloseValue { get; private set; } = double.NaN;

        public void SetXScaleChanged(ScaleChangeType change)
        {
            XScaleChange |= change;
            Update(true);
        }

        public void UpdateYScales()
        {
            Update(true);
        }

        /// <summary>
        /// Moves the view to the last record, keeping as many records in view.
        /// </summary>
        public void JumpToLast()
        {
            LastVisibleRecord = RecordCount;
            Update(true);
        }

        public void UpdateLastCloseLabel(ISymbolInfo symbol)
        {
            var close = GetSeries(symbol, SeriesTypeOHLC.Close);
            LastCloseValue = close == null ? double.NaN : close.GetValueByTimeStamp(close.LastValidTimeStamp, true);
            Update(true);
        }
    }
}
