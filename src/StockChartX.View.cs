using System;

namespace JalvaDor
{
    /// <summary>
    /// What the painting follows: the records in view.
    /// </summary>
    public partial class StockChartX
    {
        private int _lastVisibleRecord = -1;
        private bool _hasGridLastClose;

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
        /// Whether the main panel shows its line at the main symbol's last close (GridLastClose).
        /// </summary>
        public bool HasGridLastClose
        {
            get { return _hasGridLastClose; }
            set
            {
                _hasGridLastClose = value;
                Update(false);
            }
        }

        /// <summary>
        /// Repaints the symbol's last close: the main panel's line across it follows.
        /// </summary>
        public void UpdateLastCloseLabel(ISymbolInfo symbol)
        {
            Update(true);
        }
    }
}
