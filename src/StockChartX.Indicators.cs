using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using JalvaDor.Indicators;

namespace JalvaDor
{
    /// <summary>
    /// The panels' indicators and the table of values.
    /// </summary>
    public partial class StockChartX
    {
        private readonly SortedDictionary<DateTime, Dictionary<string, double>> _tableValues = new SortedDictionary<DateTime, Dictionary<string, double>>();
        private readonly Dictionary<string, Tuple<string, IValueConverter>> _tableValuesColumns = new Dictionary<string, Tuple<string, IValueConverter>>();

        public List<Indicator> IndicatorsCollection
        {
            get { return _panelsContainer.Panels.SelectMany(p => p.IndicatorsCollection).ToList(); }
        }

        /// <summary>
        /// Brings every indicator up to the series' last values.
        /// </summary>
        public void UpdateIndicators()
        {
            foreach (var indicator in IndicatorsCollection)
            {
                indicator.Calculate();
            }
        }

        /// <summary>
        /// Calculates every indicator over again from its sources.
        /// </summary>
        public void RecalculateIndicators()
        {
            foreach (var indicator in IndicatorsCollection)
            {
                indicator.Reset();
                indicator.Calculate();
            }
        }

        public void InvalidateIndicators(bool recalculate)
        {
            if (recalculate)
            {
                RecalculateIndicators();
            }
            else
            {
                UpdateIndicators();
            }

            Update(true);
        }

        /// <summary>
        /// Whether the table of values follows the bars that change.
        /// </summary>
        public bool UpdateTableValues { get; set; }

        public bool ShowTableValuesOnFormulaUpdate { get; set; }

        /// <summary>
        /// The rows of the table of values by record: column (a series' full name) and value.
        /// </summary>
        public IDictionary<DateTime, Dictionary<string, double>> TableValues
        {
            get { return _tableValues; }
        }

        /// <summary>
        /// The columns of the table of values by series full name: header and display converter.
        /// </summary>
        public IDictionary<string, Tuple<string, IValueConverter>> TableValuesColumns
        {
            get { return _tableValuesColumns; }
        }

        public DateTime? HighlightedTableValuesRow { get; private set; }

        /// <summary>
        /// Puts the main symbol's values at the bar's record in its row of the table, a new row only
        /// when <paramref name="isNew"/>.
        /// </summary>
        public void AddOrUpdateTableValues(ISeriesBar bar, bool isNew, bool highlight, bool notify)
        {
            var date = GetRecordDate(bar.Date);
            Dictionary<string, double> row;
            if (!TryGetTableValuesRow(date, isNew, out row))
            {
                return;
            }

            foreach (var series in GetSymbolSeries(MainSymbol))
            {
                row[series.FullName] = series[date];
            }

            if (highlight)
            {
                HighlightedTableValuesRow = date;
            }

            if (notify)
            {
                OnPropertyChanged(nameof(TableValues));
            }
        }

        /// <summary>
        /// Puts an indicator's value in the table, rounded to its decimals, a new row only when
        /// <paramref name="isNew"/>.
        /// </summary>
        public void AddTableValuesIndicator(DateTime date, double value, string header, string fullName, int? decimals, bool isNew, bool notify, IValueConverter converter)
        {
            Dictionary<string, double> row;
            if (!TryGetTableValuesRow(date, isNew, out row))
            {
                return;
            }

            row[fullName] = decimals.HasValue && !double.IsNaN(value) ? Math.Round(value, decimals.Value) : value;
            _tableValuesColumns[fullName] = new Tuple<string, IValueConverter>(header, converter);
            if (notify)
            {
                OnPropertyChanged(nameof(TableValues));
            }
        }

        private bool TryGetTableValuesRow(DateTime date, bool isNew, out Dictionary<string, double> row)
        {
            if (!_tableValues.TryGetValue(date, out row) && isNew)
            {
                row = new Dictionary<string, double>();
                _tableValues.Add(date, row);
            }

            return row != null;
        }
    }
}
