/*
 * Computes Williams price accumulation/distribution as a running total over the close, high and
 * low source series, appending one point per bar from the second bar on. TrueAction fetches the
 * series and passes ProcessCalculation an update flag, set only when updating is allowed and the
 * bar count matches the previous run. An update pass redoes only the last bars, starting from the
 * total kept in _wpadList for the bar before.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using JalvaDor.Extensions;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators.Parameters;
using IDisposable = JalvaDor.IDisposableComponent;
namespace JalvaDor.Indicators
{
	[ShortCut(Key.W, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+W")]
	public class WilliamsPriceAD : Indicator
	{
		private IList<DateTime> _timeStampSeries;
		private IList<double> _minSeries;
		private List<double> _wpadList;
		private IList<double> _maxSeries;
		/// <summary>
		/// Bar count at the end of the previous TrueAction; a matching count on the next call means
		/// bars were refreshed, not added.
		/// </summary>
		private int _lastCount;

		public WilliamsPriceAD(string name, ChartPanel chartPanel)
			: base(name, chartPanel, CultureResource.MENU_STUDIES_WILLIAMS_PRICE_ACCUMULATION_DISTRIBUTION)
		{
			Init();
		}

		private IList<double> ValueSeries { get; set; }

		public override void OnConfigChanged()
		{
			base.OnConfigChanged();

			var lineParam = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;
			if (lineParam != null)
				LineParams = lineParam;

			var scaleParam = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;
			if (scaleParam != null)
			{
				Panel.ScaleConfig = scaleParam;
			}

			var level = GetParameterValue(ParameterType.ptIndicatorLabel) as string;
			VisibleName = string.Format("{0}", level);
		}

		protected override bool TrueAction()
		{
			// Each bar's total is kept at the bar's index, so the list starts with the total before
			// the first bar.
			if (_wpadList == null)
				_wpadList = new List<double> { 0d };

			var closeSeries = GetSourceSeries(SeriesTypeOHLC.Close);
			var highSeries = GetSourceSeries(SeriesTypeOHLC.High);
			var lowSeries = GetSourceSeries(SeriesTypeOHLC.Low);

			ValueSeries = ((ISeriesDataAccess)closeSeries).Values;
			_maxSeries = ((ISeriesDataAccess)highSeries).Values;
			_minSeries = ((ISeriesDataAccess)lowSeries).Values;

			_timeStampSeries = ((ISeriesDataAccess)closeSeries).TimeStamps;

			if (ValueSeries == null || _maxSeries == null)
			{
				ProcessError("Series not present::" + FullName, IndicatorErrorType.ShowErrorMessage);
				return false;
			}

			// A new bar or CanUpdate being false forces a full pass from bar 1.
			ProcessCalculation(CanUpdate && ValueSeries.Count == _lastCount);
			_lastCount = ValueSeries.Count;

			return PostCalculate();
		}

		protected void ProcessCalculation(bool isUpdate)
		{
			double ad = double.NaN;
			double wpad = double.NaN;
			double lastWPAD = 0.0d;

			// Each bar needs the previous close, so idx never starts below 1; in update mode 50
			// bars gives idx 48 and 49.
			for (var idx = isUpdate ? Math.Max(1, ValueSeries.Count - 2) : 1; idx < ValueSeries.Count; idx++)
			{
				if (isUpdate && _wpadList.Count >= idx - 1)
					lastWPAD = _wpadList[idx - 1];

				// True high is the larger of this high and the previous close; true low below is
				// the smaller of this low and the previous close.
				double high = ValueSeries[idx - 1] < _maxSeries[idx] ?
					_maxSeries[idx] :
					ValueSeries[idx - 1];

				double low = ValueSeries[idx - 1] > _minSeries[idx] ?
					_minSeries[idx] :
					ValueSeries[idx - 1];

				// Rising close adds close minus true low, falling close adds close minus true
				// high: previous close 10, high 12, low 9, close 11 adds 11 - 9 = 2. An unchanged
				// or NaN close adds nothing.
				if (ValueSeries[idx] > ValueSeries[idx - 1] || ValueSeries[idx] < ValueSeries[idx - 1])
				{
					ad = ValueSeries[idx] > ValueSeries[idx - 1] ?
						ValueSeries[idx] - low :
						ValueSeries[idx] - high;

					// Only the first bar of an update pass, where wpad is still NaN, takes the
					// stored total.
					if (idx == 1)
						wpad = ad;
					else if (NumericValuesExtensions.HasValue(wpad))
						wpad = ad + wpad;
					else
						wpad = isUpdate ? ad + lastWPAD : ad;
				}
				else
				{
					// On a full pass after bar 1, wpad keeps its value, carrying the total
					// forward.
					ad = 0.0d;

					if (idx == 1)
						wpad = 0.0d;
					else if (isUpdate)
						wpad = lastWPAD;
				}

				AppendValue(_timeStampSeries[idx], wpad, false);

				_wpadList.Update(idx, wpad);
			}
		}

		internal static void RegisterParams(Type indicatorCLRType)
		{
			ICloneable scc = new ScaleConfig()
			{
				MinValue = 0,
				MaxValue = 100,
				MaxElements = 10,
				GridVisible = YesNoOption.Yes,
				ReadyOnlyValues = false,
				Values = new List<double>(){ 0d }
			};

			StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType,
				CultureResource.MENU_STUDIES_WILLIAMS_PRICE_ACCUMULATION_DISTRIBUTION,
				new List<IndicatorParameter>
					{
						IndicatorParameterFactory.CreateLabel(CultureResource.MENU_STUDIES_WILLIANS_PRICE_ACCUMULATION_LABEL, null, null),
						IndicatorParameterFactory.CreateLine(ParameterType.ptIndicatorLine,
                                new LineConfig(),CultureResource.MENU_STUDIES_WILLIANS_PRICE_ACCUMULATION_LABEL, CultureResource.MENU_STUDIES_BASIC_SERIES),
						IndicatorParameterFactory.CreateScaleParameter((ScaleConfig)scc, null)
					});
		}
	}
}
