/*
 * Edits a chart's option settings through a bound WPF grid whose DataContext is the chart.
 * InitEdit attaches the chart, updates which trade periods can be toggled and fills the
 * color-scheme combo. EndEdit commits changed bindings and logs the new scaling and series type as
 * a user action, then applies and saves the selected color scheme. CancelEdit rolls the bindings
 * back before cancelling on the chart. Each click handler marks the chart as changed.
 */
using JalvaDor;
using JalvaDor.Indicators.Parameters;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using System.Data;
using System.Windows.Media.Animation;

namespace JalvaDor
{
	public partial class OptionConfigControl : UserControl, IChartEditableObject
	{
		private StockChartX _chart;

		public StockChartX Chart
		{
			get { return _chart; }
			// Setting the chart also sets DataContext, so every binding in the control resolves
			// against it; Dispose clears both by assigning null.
			private set
			{
				_chart = value;
				DataContext = value;
			}
		}

		public OptionConfigControl()
		{
			InitializeComponent();
			// The trade period list and the consolidate box stay enabled only while "ignore trade
			// periods" is unchecked, because the converter inverts the checkbox value.
			lstTradePeriods.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = chkIgnoreTradePeriods, Converter = BoolToOppositeBoolConverter.GetInstance() });
			chkConsolidateTradePeriod.SetBinding(IsEnabledProperty, new Binding("IsChecked") { Source = chkIgnoreTradePeriods, Converter = BoolToOppositeBoolConverter.GetInstance() });

			var multiBinding = new MultiBinding { Converter = new HasAfterMarketQuoteUpdateConverter() };
			multiBinding.Bindings.Add(new Binding("PeriodType"));
			// Passing the control's own DataContext hands the chart to the converter, so
			// visibility is re-evaluated when either the period type or the chart changes.
			multiBinding.Bindings.Add(new Binding("DataContext") { RelativeSource = new RelativeSource(RelativeSourceMode.Self) });
			chkQuoteAfterMarket.SetBinding(VisibilityProperty, multiBinding);
		}

		public void BeginEdit()
		{
			if (Chart != null)
				Chart.BeginEdit();
		}

		public void ApplyEdit()
		{
			EndEdit();
		}

		public void EndEdit()
		{
			// The user action is logged only when the binding group has changes, but the color
			// scheme below is applied and saved on every call.
			if (Utils.HasChanges(GridOption.BindingGroup))
			{
				if (Chart != null)
				{
					var scalingType = Utils.GetTargetEnumValue<ScalingTypeEnum>(GridOption.BindingGroup, "ScalingType", ScalingTypeEnum.Linear);
					var seriesType = Utils.GetTargetEnumValue<SeriesTypeEnum>(GridOption.BindingGroup, "SeriesType", SeriesTypeEnum.stLineChart);
					var configName = string.Concat("Options of '", Chart.FullConfigName, "'");
					var scalingText = string.Concat(configName, ": scaling = ", scalingType, ";");
					// With scaling Linear and series type stLineChart this yields "Options of 'X':
					// scaling = Linear; series type = stLineChart;".
					var actionLabel = string.Concat(scalingText, " series type = ", seriesType, ";");
					Chart.AddUserAction("Options", "Options changed", actionLabel);
				}
				Utils.AcceptChanges(GridOption.BindingGroup);
			}

			if (Chart != null)
			{
				ColorScheme.SetColorScheme(Chart, cmbColorShemes, false);
				ColorScheme.Save(Chart, cmbColorShemes);
			}
		}

		public void CancelEdit()
		{
			Utils.RollbackChanges(GridOption.BindingGroup);
			if (Chart != null)
				Chart.CancelEdit();
		}

		public void HelpEdit()
		{
			if (Chart != null)
				Chart.OpenHelp("Options", 0);
		}

		public void InitEdit(StockChartX chart)
		{
			Chart = chart;
			if (Chart == null)
				return;
			CheckItems();
			ColorScheme.PopulateCombo(Chart, cmbColorShemes);
		}

		public void Dispose()
		{
			Chart = null;
		}


		private void CheckItems()
		{
			if (Chart == null)
				return;

			TradePeriodItemConfig other;

			// With exactly one checked period, that period is disabled so the last one cannot be
			// unchecked. With zero or several checked, all periods are enabled, so checking a
			// second period re-enables the first.
			switch (Chart.TradePeriodsConfig.Where(q => q.IsChecked).ToList().Count)
			{
				case 1:
					other = Chart.TradePeriodsConfig.Where(q => q.IsChecked).ToList()[0];
					other.IsEnabled = false;
					break;
				default:
					foreach (TradePeriodItemConfig q in Chart.TradePeriodsConfig)
					{
						q.IsEnabled = true;
					}
					break;
			}
		}

		private void chkIgnoreTradePeriodsClick(object sender, RoutedEventArgs e)
		{
			SetHasChanges();
		}

		private void chkPeriodTradeClick(object sender, RoutedEventArgs e)
		{
			// The enabled states are recomputed before the chart is flagged, because the click may
			// have changed the checked count.
			CheckItems();
			SetHasChanges();
		}

		private void OnConsolidateTradePeriodClick(object sender, RoutedEventArgs e)
		{
			SetHasChanges();
		}

		private void SetHasChanges()
		{
			if (Chart != null)
				Chart.HasChanges = true;
		}

		private void cmbColorShemes_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetHasChanges();
		}

		private void chkQuoteAfterMarket_Click(object sender, RoutedEventArgs e)
		{
			SetHasChanges();
		}
	}

	public partial class OptionConfigControl
	{
		private sealed class HasAfterMarketQuoteUpdateConverter : System.Windows.Data.IMultiValueConverter
		{
			public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				// The converter returns Visible or Hidden depending on the chart's after-market
				// answer for the period type; Hidden keeps the layout space. It returns Collapsed
				// when an input is missing or has the wrong type.
				if (values != null && values.Length >= 2 && values[0] != null && values[0] is PeriodType && values[1] != null && values[1] is StockChartX)
				{
					var DrawingToolLock = (PeriodType)values[0];
					var Chart = values[1] as StockChartX;
					return Chart.HasAfterMarketQuoteUpdate(DrawingToolLock) ? Visibility.Visible : Visibility.Hidden;
				}
				else
					return Visibility.Collapsed;
			}

			/// <summary>
			/// The binding is one-way only, so no conversion back is done.
			/// </summary>
			public System.Object[] ConvertBack(System.Object value, System.Type[] targetTypes, System.Object parameter, System.Globalization.CultureInfo culture) { return null; }
		}
	}
}
