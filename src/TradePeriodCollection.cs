/*
 * Keeps a chart's trade period items and edits them as one unit: BeginEdit, CancelEdit and EndEdit
 * pass through to every item. EndEdit refreshes the chart before the items end their own edits, so
 * the refresh sees their HasChanges values first. IsDefault and HasChanges are worked out from the
 * items on each read.
 */
using JalvaDor;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace JalvaDor
{
    public class TradePeriodCollection : ObservableCollection<TradePeriodItemConfig>, IEditableObject
    {
        private StockChartX Chart { get; set; }
        /// <summary>
        /// True only when every item is default, and also true for an empty collection.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                foreach (TradePeriodItemConfig tradePeriodItem in this.Items)
                {
                    if (!tradePeriodItem.IsDefault)
                        return false;
                }
                return true;
            }
        }
        public bool HasChanges
        {
            get
            {
                // Stops at the first changed item and stays false when the collection is empty.
                bool changes = false;
                foreach (IEditableObject editable in this.Items)
                {
                    if ((editable as TradePeriodItemConfig).HasChanges == true)
                    {
                        changes = true;
                        break;
                    }
                }
                return changes;
            }
        }

        public TradePeriodCollection(StockChartX chart) => this.Chart = chart;

        /// <summary>
        /// Store the values at the current time
        /// </summary>
        public void BeginEdit()
        {
            foreach (IEditableObject editable in this.Items)
                (editable as TradePeriodItemConfig).BeginEdit();
        }

        /// <summary>
        /// Restore the values to the time of Begin edit.
        /// </summary>
        public void CancelEdit()
        {
            foreach (IEditableObject editable in this.Items)
                (editable as TradePeriodItemConfig).CancelEdit();
        }

        /// <summary>
        /// Stop tracking the edits.
        /// </summary>
        public void EndEdit()
        {
            // Must run before the items' EndEdit, since UpdateChart reads HasChanges to decide
            // whether to reset the trade periods.
            UpdateChart();
            foreach (IEditableObject editable in this.Items)
                (editable as TradePeriodItemConfig).EndEdit();
        }

        /// <summary>
        /// Refresh the trade periods of an intraday chart
        /// </summary>
        private void UpdateChart()
        {
            // Daily charts are left untouched.
            if (!this.Chart.IsDailyChart)
            {
                // Periods and the index scale are reset only on changes, but IDs, scrolling and
                // the close label refresh on every intraday EndEdit.
                if (this.HasChanges)
                {
                    this.Chart.ResetTradePeriods();
                    this.Chart.SetXScaleChanged(ScaleChangeType.IndexType);
                }
                this.Chart.SetTradePeriodIDs();
                this.Chart.JumpToLast();
                this.Chart.UpdateLastCloseLabel(this.Chart.MainSymbol);
            }
        }
    }
}
