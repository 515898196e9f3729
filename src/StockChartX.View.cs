using System;

namespace JalvaDor
{
    /// <summary>
    /// What the painting follows: the records in view.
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

        public void SetXScaleChanged(ScaleChangeType change)
        {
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

        /// <summary>
        /// Repaints the symbol's last close; its line across the panel (GridLastClose) waits on the
        /// line studies' shapes.
        /// </summary>
        public void UpdateLastCloseLabel(ISymbolInfo symbol)
        {
            Update(true);
        }
    }
}
