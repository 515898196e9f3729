using System;
using System.Linq;

namespace JalvaDor
{
    /// <summary>
    /// How the records are laid out (<see cref="DataIndexType"/>): by time stamp, the records
    /// without values (the gaps that <see cref="InsertGapsBeforeNewBar"/> puts in) keep their slots;
    /// with no gaps, the symbols' series count only their records with values, so only those are
    /// laid out and the studies are calculated over them.
    /// </summary>
    public partial class StockChartX
    {
        private DataColletionIndexType _dataIndexType = DataColletionIndexType.TimeStamp;

        public DataColletionIndexType DataIndexType
        {
            get { return _dataIndexType; }
            set
            {
                if (_dataIndexType == value)
                {
                    return;
                }

                var lastVisible = _lastVisibleRecord < 0 ? null : GetTimeStampByIndex(_lastVisibleRecord - 1, false);
                _dataIndexType = value;
                foreach (var series in AllSeries.Where(s => s.Symbol != null))
                {
                    series.DataCollection.ShowGaps = value != DataColletionIndexType.NoGaps;
                }

                HideZoomArea();
                if (lastVisible.HasValue)
                {
                    LastVisibleRecord = GetIndexValidByDateTime(lastVisible.Value) + 1;
                }

                RecalculateIndicators();
                Update(true);
            }
        }

        /// <summary>
        /// Lays the records out without their gaps, or, in that mode, with them again.
        /// </summary>
        public void SetNoGapsViewMode()
        {
            DataIndexType = DataIndexType == DataColletionIndexType.NoGaps ? DataColletionIndexType.TimeStamp : DataColletionIndexType.NoGaps;
        }
    }
}
