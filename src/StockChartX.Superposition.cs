using System;

namespace JalvaDor
{
    /// <summary>
    /// A series drawn over a panel's own (a superposition) is taken off through its context menu
    /// (<see cref="SeriesContextMenu"/>); the host drops its symbol.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The layer of the series' context menu, over the panel's others.
        /// </summary>
        public const int ZINDEX_CONTEXTMENU = ZIndexConstants.SymbolWatermarkOverlay + 10;

        public event EventHandler<SuperpositionDeletedEventArgs> SuperpositionDeleted;

        public void RaiseSuperpositionDeletedEvent(SuperpositionDeletedEventArgs e)
        {
            var handler = SuperpositionDeleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
