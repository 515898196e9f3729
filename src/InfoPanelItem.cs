using System.Windows.Media;

namespace JalvaDor
{
    /// <summary>
    /// One caption and value row of the inspector's window (<see cref="InfoPanel"/>); a null value
    /// is a missing one, an empty one a blank row.
    /// </summary>
    public abstract class InfoPanelItem
    {
        internal InfoPanel _infoPanel;

        public abstract string Caption { get; }

        public abstract string Value { get; }

        /// <summary>
        /// The row's colour; without one the chart's font colour.
        /// </summary>
        public virtual Brush ForeColor { get; set; }

        public string ValueEx
        {
            get { return Value ?? StockChartXConstants.NoValue; }
        }
    }
}
