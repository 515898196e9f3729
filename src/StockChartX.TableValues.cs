using System;

namespace JalvaDor
{
    /// <summary>
    /// What the measuring tools ask of the table of values (the table itself, TableValuesControl,
    /// comes with the table values' area, which takes this part over).
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// Whether the table of values is shown.
        /// </summary>
        public bool ShowTableValues { get; set; }

        /// <summary>
        /// The date of the table's highlighted row: the record a measure ends on.
        /// </summary>
        public DateTime HighLightedRowTableValues { get; private set; }

        public void HighLightRowTableValues(DateTime date)
        {
            HighLightedRowTableValues = date;
            OnPropertyChanged(nameof(HighLightedRowTableValues));
        }
    }
}
