using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.Indicators;

namespace JalvaDor
{
    /// <summary>
    /// The table of values (<see cref="TableValuesControl"/>, under the scroll bar): a row a record,
    /// newest first, with its date (and time, on intraday charts), the main symbol's close, low,
    /// high, open and volume and the values of the studies shown there. Opened, it makes a row for
    /// each record and follows the bars (<see cref="UpdateTableValues"/>) until it is closed.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The table's part of the chart's height, the panels' being one.
        /// </summary>
        private const double TableValuesHeight = 0.25;

        /// <summary>
        /// The volume's column, by the name the table orders it under (TableValuesControl.ReorderColumns).
        /// </summary>
        private const string TableValuesVolumeColumn = "Volume";

        /// <summary>
        /// The main symbol's series in the order the table lists them.
        /// </summary>
        private static readonly SeriesTypeOHLC[] TableValuesSeriesTypes =
            { SeriesTypeOHLC.Close, SeriesTypeOHLC.Low, SeriesTypeOHLC.High, SeriesTypeOHLC.Open, SeriesTypeOHLC.Volume };

        internal TableValuesControl _tableValuesControl;
        private bool _fillingTableValues;

        public bool ShowTableValues { get; private set; }

        /// <summary>
        /// Opens the table of values under the chart, filled, or closes it.
        /// </summary>
        public void ShowHideTableValues()
        {
            ShowTableValues = !ShowTableValues;
            UpdateTableValues = ShowTableValues;
            var root = (Grid)Content;
            if (_tableValuesControl == null)
            {
                _tableValuesControl = new TableValuesControl { Chart = this };
                Grid.SetRow(_tableValuesControl, RowDefinitions.TableValues);
                root.Children.Add(_tableValuesControl);
            }

            root.RowDefinitions[RowDefinitions.TableValues].Height = ShowTableValues ? new GridLength(TableValuesHeight, GridUnitType.Star) : GridLength.Auto;
            _tableValuesControl.Visibility = ShowTableValues ? Visibility.Visible : Visibility.Collapsed;
            if (ShowTableValues)
            {
                _tableValuesControl.SetColors(ResourceColorScheme.Get(ResourceColorScheme.ColorKey.TextColorTableValues, this), ResourceColorScheme.Get(ResourceColorScheme.ColorKey.BackGroundTableValues, this));
                FillTableValues();
            }
            else
            {
                _tableValues.Clear();
                _tableValuesControl.ClearValues();
            }

            OnPropertyChanged(nameof(ShowTableValues));
        }

        /// <summary>
        /// Puts the study's value at <paramref name="date"/> in its column of the table when it shows
        /// there, a new row only when <paramref name="isNew"/>; the row is highlighted when
        /// <paramref name="highlight"/>.
        /// </summary>
        public void FillTableRowIndicatorsValues(Indicator indicator, DateTime date, bool isNew, bool highlight, bool notify)
        {
            if (!indicator.GetVisibilityState(SeriesVisibility.TableValues))
            {
                return;
            }

            AddTableValuesIndicator(date, indicator.HasValue(date) ? indicator[date] : double.NaN, indicator.LabelForTable, indicator.FullName, indicator.DecimalPrecision, isNew, notify, null);
            if (highlight && _tableValues.ContainsKey(date))
            {
                HighLightRowTableValues(date);
            }
        }

        /// <summary>
        /// Selects the row of the record that <paramref name="date"/> falls in and brings it into view.
        /// </summary>
        public void HighLightRowTableValues(DateTime date)
        {
            if (RecordCount == 0)
            {
                return;
            }

            HighlightedTableValuesRow = TimeStamps[Math.Min(GetIndexValidByDateTime(date), RecordCount - 1)];
            if (_tableValuesControl == null)
            {
                return;
            }

            int index;
            var row = _tableValuesControl.GetValue(HighlightedTableValuesRow.Value, out index);
            if (row != null)
            {
                _tableValuesControl.ListViewControl.SelectedItem = row;
                _tableValuesControl.ListViewControl.ScrollIntoView(row);
            }
        }

        /// <summary>
        /// Copies the table's rows as text, as the table lists them, a line of headers first.
        /// </summary>
        public void CopyTableValuesToClipboard()
        {
            var columns = _tableValuesControl.GridViewControl.Columns.Select(c => new Tuple<string, string, string>(
                Convert.ToString(c.Header),
                c.HeaderStringFormat,
                ((CustomFrameworkElementFactory)c.CellTemplate.VisualTree).IgnoreFormatOnCopy ? null : c.CellTemplate.DataType as string)).ToList();
            Clipboard.SetText(_tableValuesControl.ObservableSortedValues.ToText(columns));
        }

        /// <summary>
        /// Runs the command of the Right key, or of the Left one, as the table's page and arrow keys do.
        /// </summary>
        public void ScrollRightOrLeftCommand(bool right)
        {
            var command = right ? ScrollRightCommand.Instance : ScrollLeftCommand.Instance;
            if (command.CanExecute(null, this))
            {
                command.Execute(null, this);
            }
        }

        /// <summary>
        /// Makes the table's rows again, one for each record, with the main symbol's values and those
        /// of the studies shown in the table, and lists them.
        /// </summary>
        internal void FillTableValues()
        {
            _fillingTableValues = true;
            try
            {
                _tableValues.Clear();
                foreach (var date in TimeStamps)
                {
                    var row = new Dictionary<string, double>();
                    _tableValues.Add(date, row);
                    SetTableValuesMainValues(date, row);
                }

                foreach (var indicator in IndicatorsCollection)
                {
                    foreach (var date in _tableValues.Keys.ToList())
                    {
                        FillTableRowIndicatorsValues(indicator, date, false, false, false);
                    }
                }
            }
            finally
            {
                _fillingTableValues = false;
            }

            _tableValuesControl.ClearValues();
            foreach (var date in _tableValues.Keys)
            {
                ShowTableValuesRow(date);
            }

            _tableValuesControl.NotifyCollectionChanges();
            _tableValuesControl.RefreshColumnsWidth();
            OnPropertyChanged(nameof(TableValues));
        }

        private void SetTableValuesMainValues(DateTime date, Dictionary<string, double> row)
        {
            foreach (var type in TableValuesSeriesTypes)
            {
                var series = GetSeries(MainSymbol, type);
                if (series == null)
                {
                    continue;
                }

                var header = GetTableValuesHeader(type);
                var column = type == SeriesTypeOHLC.Volume ? TableValuesVolumeColumn : header;
                row[column] = series[date];
                if (!_tableValuesColumns.ContainsKey(column))
                {
                    _tableValuesColumns.Add(column, new Tuple<string, IValueConverter>(header, null));
                }
            }
        }

        private static string GetTableValuesHeader(SeriesTypeOHLC type)
        {
            switch (type)
            {
                case SeriesTypeOHLC.Close: return CultureResource.DATA_TABLE_LAST;
                case SeriesTypeOHLC.Low: return CultureResource.DATA_TABLE_LOW;
                case SeriesTypeOHLC.High: return CultureResource.DATA_TABLE_HIGH;
                case SeriesTypeOHLC.Open: return CultureResource.DATA_TABLE_OPEN;
                default: return CultureResource.DATA_TABLE_VOLUME;
            }
        }

        /// <summary>
        /// A row of the table changed: the table lists it while it is open.
        /// </summary>
        private void OnTableValuesRowChanged(DateTime date, bool highlight, bool notify)
        {
            if (notify)
            {
                OnPropertyChanged(nameof(TableValues));
            }

            if (ShowTableValues && !_fillingTableValues)
            {
                if (ShowTableValuesRow(date))
                {
                    _tableValuesControl.NotifyCollectionChanges();
                }

                if (highlight)
                {
                    HighLightRowTableValues(date);
                }
            }
        }

        /// <summary>
        /// Puts the row of <paramref name="date"/> in the table, with the columns it lacks: its cells
        /// are set in place, a missing value blank. True when the row is new.
        /// </summary>
        private bool ShowTableValuesRow(DateTime date)
        {
            AddTableValuesColumns();
            int index;
            var row = _tableValuesControl.GetValue(date, out index);
            var cells = (IDictionary<string, object>)(row ?? new ExpandoObject());
            cells[CultureResource.DATA_TABLE_DATE] = date;
            if (!IsDailyChart)
            {
                cells[CultureResource.DATA_TABLE_HOUR] = date;
            }

            foreach (var value in _tableValues[date])
            {
                cells[value.Key] = double.IsNaN(value.Value) ? string.Empty : value.Value;
            }

            if (row != null)
            {
                return false;
            }

            _tableValuesControl.AddOrUpdateValue(date, (ExpandoObject)cells, index);
            return true;
        }

        /// <summary>
        /// The table's columns: the date (and the time on intraday charts), then those of
        /// <see cref="TableValuesColumns"/>, each in the format of its panel's prices; the studies'
        /// values are copied as they are.
        /// </summary>
        private void AddTableValuesColumns()
        {
            var grid = _tableValuesControl.GridViewControl;
            _tableValuesControl.AddColumn(grid, CultureResource.DATA_TABLE_DATE, CultureResource.DATA_TABLE_DATE, FormatDefinition.ShortDateFormat, true, false, null);
            _tableValuesControl.AddColumn(grid, CultureResource.DATA_TABLE_HOUR, CultureResource.DATA_TABLE_HOUR, FormatDefinition.ShortTimeFormat, !IsDailyChart, false, null);
            var indicators = IndicatorsCollection;
            foreach (var column in _tableValuesColumns)
            {
                var indicator = indicators.FirstOrDefault(i => i.FullName == column.Key);
                var format = column.Key == TableValuesVolumeColumn
                    ? FormatDefinition.NumericalNoDigitFormat
                    : FormatDefinition.GetFormat((indicator == null ? GetMainPanel() : indicator.Panel).DecimalPrecision);
                _tableValuesControl.AddColumn(grid, column.Value.First, column.Key, format, true, indicator != null, column.Value.Second);
            }
        }
    }
}
