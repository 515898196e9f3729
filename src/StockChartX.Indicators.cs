using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.Indicators;

namespace JalvaDor
{
    /// <summary>
    /// The panels' indicators and the table of values: a study of a registered type is added on
    /// the main panel or on a panel of its own (<see cref="ProcessIndicatorInclusion"/>), calculated
    /// from the main symbol's series, recalculated as its bars change, hidden with the studies'
    /// panels and removed with them.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The types of the studies drawn over the prices, on the main panel: those that keep the
        /// price scale, not setting their panel's scale. The others get a panel of their own.
        /// </summary>
        private static readonly HashSet<IndicatorType> MainPanelIndicatorTypes = new HashSet<IndicatorType>
        {
            IndicatorType.MovingAverage, IndicatorType.SimpleMovingAverage, IndicatorType.ExponentialMovingAverage,
            IndicatorType.TimeSeriesMovingAverage, IndicatorType.TriangularMovingAverage, IndicatorType.VariableMovingAverage,
            IndicatorType.WeightedMovingAverage, IndicatorType.VIDYA, IndicatorType.WellesWilderSmoothing,
            IndicatorType.T3MovingAverage, IndicatorType.DonchianChannel, IndicatorType.StarcBands, IndicatorType.HiLoActivator,
            IndicatorType.VolatilityStops, IndicatorType.ZigZag, IndicatorType.ParabolicSAR, IndicatorType.AdditionalSymbol
        };

        /// <summary>
        /// Whether the studies' panels are hidden, and the studies on the main panel with them
        /// (<see cref="ShowHideIndicatorPanels"/>).
        /// </summary>
        public bool HasPanelsAndDrawingsHidden { get; private set; }

        /// <summary>
        /// The old Windows versions, on which the line previews are images.
        /// </summary>
        public static bool IsRunningOnWindowsXPOrPrevious
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major < 6; }
        }

        /// <summary>
        /// Whether the area under the main series' line is filled (PriceStyles.FillArea).
        /// </summary>
        public bool FillArea { get; set; }

        /// <summary>
        /// The first record in view and the one after the last, as the data paint counts them.
        /// </summary>
        public int StartIndex
        {
            get { return FirstVisibleRecord; }
        }

        public int EndIndex
        {
            get { return LastVisibleRecord; }
        }

        /// <summary>
        /// The bars of a trading day at the chart's period: the most records the main series has
        /// on one day; 0 without records.
        /// </summary>
        public int GetAvailableTicks()
        {
            var main = MainSeries;
            return main == null || main.RecordCount == 0 ? 0 : main.TimeStamps.GroupBy(d => d.Date).Max(g => g.Count());
        }

        /// <summary>
        /// Whether <paramref name="indicator"/>, or the study it is a line of, is drawn over the
        /// prices.
        /// </summary>
        public bool IsOverlayIndicator(Indicator indicator)
        {
            var study = indicator.TwinsParentIndicator ?? indicator;
            return MainPanelIndicatorTypes.Contains(study.IndicatorType);
        }

        /// <summary>
        /// Adds a study of <paramref name="indicatorType"/> with the defaults its type registered: on
        /// the main panel when it is drawn over the prices, on a new panel under the others
        /// otherwise; it is calculated from the main symbol's series and its label shown. Null for a
        /// type that is not registered.
        /// </summary>
        public Indicator ProcessIndicatorInclusion(IndicatorType indicatorType)
        {
            var registered = StockChartX_IndicatorsParameters.Indicators.FirstOrDefault(i => i.IndicatorType == indicatorType);
            if (registered == null)
            {
                return null;
            }

            var panel = MainPanelIndicatorTypes.Contains(indicatorType) ? GetMainPanel() : _panelsContainer.AddPanel();
            return IncludeIndicator(registered, IndicatorUtils.GetIndicatorName(indicatorType, IndicatorsCollection), panel, null);
        }

        /// <summary>
        /// Puts a study of the registered type on <paramref name="panel"/>, with the parameters and
        /// paint of <paramref name="saved"/> where given, and calculates it.
        /// </summary>
        private Indicator IncludeIndicator(IndicatorParameters registered, string name, ChartPanel panel, Serialization.DataObjects.Indicator saved)
        {
            var indicator = (Indicator)Activator.CreateInstance(registered.CLRIndicatorType, name, panel);
            if (saved != null)
            {
                indicator.Deserialize(saved);
                indicator.ShowHide(!panel.IsMain || !HasPanelsAndDrawingsHidden);
            }

            panel.IndicatorsCollection.Add(indicator);
            _panelsContainer.LayoutPanels(HasPanelsAndDrawingsHidden);
            indicator.ConfigChanged(true, true);
            return indicator;
        }

        /// <summary>
        /// Takes the study off with its twins, and its panel with it when nothing else is left there.
        /// </summary>
        public void RemoveIndicator(Indicator indicator)
        {
            var panel = indicator.Panel;
            indicator.Dispose();
            indicator.RemoveTwins();
            indicator.RemovePaint();
            panel.RemoveLastClose(indicator.FullName);
            panel.IndicatorsCollection.Remove(indicator);
            RemoveTableValuesColumn(indicator.FullName);
            if (!panel.IsMain && panel.IndicatorsCollection.Count == 0 && panel.SeriesCollection.Count == 0)
            {
                _panelsContainer.RemovePanel(panel);
                if (CurrentPanel == panel)
                {
                    CurrentPanel = GetMainPanel();
                }
            }
            else
            {
                UpdatePanelLabels(panel);
            }

            _panelsContainer.LayoutPanels(HasPanelsAndDrawingsHidden);
            Update(true);
        }

        /// <summary>
        /// Takes every study off, with the studies' panels, and every drawing; while the user's
        /// settings ask to confirm removals, the user picks what goes instead
        /// (<see cref="RemoveItemsControl"/>).
        /// </summary>
        public void RemoveIndicatorAndLineStudy()
        {
            if (UserSettings.ShowConfirmExclusion)
            {
                ShowInteropDialog(new RemoveItemsControl(this));
                return;
            }

            foreach (var indicator in IndicatorsCollection.Where(i => !i.IsTwin).ToList())
            {
                RemoveIndicator(indicator);
            }

            foreach (var lineStudy in LineStudiesCollection.ToList())
            {
                lineStudy.RemoveLineStudy();
            }
        }

        /// <summary>
        /// Hides the studies' panels and the studies and drawings on the main panel, or shows them
        /// again; the chart is repainted when <paramref name="update"/>.
        /// </summary>
        public void ShowHideIndicatorPanels(bool update)
        {
            HasPanelsAndDrawingsHidden = !HasPanelsAndDrawingsHidden;
            foreach (var indicator in GetMainPanel().IndicatorsCollection.Where(i => !i.IsTwin))
            {
                indicator.ShowHide(!HasPanelsAndDrawingsHidden);
                foreach (var twin in indicator.LinkedSeries.OfType<Indicator>())
                {
                    twin.ShowHide(!HasPanelsAndDrawingsHidden);
                }
            }

            foreach (var lineStudy in GetMainPanel().LineStudiesCollection.Where(s => s.Element != null))
            {
                lineStudy.Element.Visibility = HasPanelsAndDrawingsHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            }

            _panelsContainer.LayoutPanels(HasPanelsAndDrawingsHidden);
            UpdatePanelLabels(GetMainPanel());
            if (update)
            {
                Update(true);
            }
        }

        /// <summary>
        /// Maximizes the panel after (or before) the maximized one, or the current one, in the
        /// panels' order; past the last (or first) panel the panels are laid out normally again.
        /// </summary>
        public void SelectNextAvailableMaximizedPanel(Navigation navigation)
        {
            var panels = GetAllChartPanels();
            var from = MaximizedPanel ?? CurrentPanel;
            var step = navigation == Navigation.Previous ? -1 : 1;
            var index = panels.IndexOf(from) + step;
            var next = MaximizedPanel != null && (index < 0 || index >= panels.Count) ? null : panels[(index + panels.Count) % panels.Count];
            panels.ForEach(p => p.State = p == next ? ChartPanel.StateType.Maximized : ChartPanel.StateType.Normal);
            CurrentPanel = next ?? from;
            _panelsContainer.LayoutPanels(HasPanelsAndDrawingsHidden);
            panels.ForEach(UpdatePanelLabels);
            Update(true);
        }

        /// <summary>
        /// Opens the menu of the registered studies at the pointer; a study chosen is added
        /// (its IndicatorTypeCommand).
        /// </summary>
        public void StudyMenu()
        {
            var menu = new ContextMenu { PlacementTarget = this, Placement = PlacementMode.MousePoint };
            foreach (var indicator in StockChartX_IndicatorsParameters.Indicators.Where(i => i.IndicatorType != IndicatorType.Unknown).OrderBy(i => i.IndicatorRealName))
            {
                var command = ChangeIndicatorTypeCommand.GetCommand(indicator);
                menu.Items.Add(new MenuItem
                {
                    Header = indicator.IndicatorRealName,
                    InputGestureText = indicator.ShortCut == null ? string.Empty : indicator.ShortCut.DisplayString,
                    Command = command,
                    CommandTarget = this
                });
            }

            menu.IsOpen = true;
        }

        /// <summary>
        /// Takes the series <paramref name="fullName"/> out of the table of values.
        /// </summary>
        public void RemoveTableValuesColumn(string fullName)
        {
            _tableValuesColumns.Remove(fullName);
            foreach (var row in _tableValues.Values)
            {
                row.Remove(fullName);
            }

            if (_tableValuesControl != null)
            {
                _tableValuesControl.RemoveColumn(fullName);
            }
        }

        private readonly SortedDictionary<DateTime, Dictionary<string, double>> _tableValues = new SortedDictionary<DateTime, Dictionary<string, double>>();
        private readonly Dictionary<string, Tuple<string, IValueConverter>> _tableValuesColumns = new Dictionary<string, Tuple<string, IValueConverter>>();

        public List<Indicator> IndicatorsCollection
        {
            get { return _panelsContainer.Panels.SelectMany(p => p.IndicatorsCollection).ToList(); }
        }

        /// <summary>
        /// Brings every indicator up to the series' last values (a study's twins with it).
        /// </summary>
        public void UpdateIndicators()
        {
            foreach (var indicator in IndicatorsCollection.Where(i => !i.IsTwin))
            {
                indicator.Calculate();
            }

            if (UpdateTableValues && RecordCount > 0)
            {
                foreach (var indicator in IndicatorsCollection)
                {
                    FillTableRowIndicatorsValues(indicator, LastTimeStamp, false, false, true);
                }
            }
        }

        /// <summary>
        /// Calculates every indicator over again from its sources (a study's twins with it).
        /// </summary>
        public void RecalculateIndicators()
        {
            foreach (var indicator in IndicatorsCollection.Where(i => !i.IsTwin))
            {
                indicator.Reset();
                indicator.Calculate();
            }

            if (ShowTableValues)
            {
                FillTableValues();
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
        /// when <paramref name="isNew"/>; the row is highlighted when <paramref name="highlight"/>.
        /// </summary>
        public void AddOrUpdateTableValues(ISeriesBar bar, bool isNew, bool highlight, bool notify)
        {
            var date = GetRecordDate(bar.Date);
            Dictionary<string, double> row;
            if (!TryGetTableValuesRow(date, isNew, out row))
            {
                return;
            }

            SetTableValuesMainValues(date, row);
            OnTableValuesRowChanged(date, highlight, notify);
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
            OnTableValuesRowChanged(date, false, notify);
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
