/*
 * Draws a zigzag line over a chart's low and high series, marking alternating bottoms and tops,
 * where a new leg starts only after price moves past the last pivot by the configured percentage.
 * ProcessCalculation walks the bars from MainIndex and keeps the current pivot in _zigZagData.
 * Each accepted point goes through AppendValueByType into the main series and into the bottom or
 * top twin series, and a superseded pivot is blanked by RemoveTickByDateTime. _percentage and the
 * twins are set up by OnConfigChanged, and a change of percentage calls Reset, which drops the
 * pivot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using AE.BroadcastNext.Core;
using JalvaDor.Indicators.Parameters;
using JalvaDor.Interfaces;
using JalvaDor.PaintObjects;
using JalvaDor.Properties;
using JalvaDor.Resources;
using JalvaDor.Scale;

namespace JalvaDor.Indicators.ZigZag
{
	[ShortCut(Key.J, ModifierKeys.Control | ModifierKeys.Shift, "Ctrl+Shift+J")]
	public class ZigZag : Indicator
	{
		/// <summary>
		/// Reversal threshold in percent. It starts at double.MinValue so the first OnConfigChanged
		/// always sees a change and calls Reset.
		/// </summary>
		private double _percentage;

		private LineConfig _zzlineConfig;

		/// <summary>
		/// Last accepted extreme. Its Type tells which side is being extended: Bottom looks for
		/// lower lows or a rise, and Top looks for higher highs or a fall. It is null after Reset.
		/// </summary>
		private ZigZagData _zigZagData;

		/// <summary>
		/// Twin series holding only top points. Bottoms written at the same timestamp are blanked
		/// here with NaN.
		/// </summary>
		private TwinIndicator _topTwinIndicator;

		private TwinIndicator _bottomTwinIndicator;

		public ZigZag(string name, ChartPanel chartPanel)
			: base(name, chartPanel, CultureResource.MENU_STUDIES_ZIGZAG)
		{
			_percentage = double.MinValue;
			base.IgnoreNumberOfPeriods = true;
			base.SeriesVisibility = SeriesVisibility.Canvas;
			base.SeriesVisibilityState = SeriesVisibility.Canvas;
			DecimalPrecision = 2;
			base.Init();
		}

		public override void Reset()
		{
			ClearValues();
			base.Reset();
			if (_topTwinIndicator != null)
			{
				_topTwinIndicator.Reset();
			}
			if (_bottomTwinIndicator != null)
			{
				_bottomTwinIndicator.Reset();
			}
			_zigZagData = null;
		}

		public override void OnConfigChanged()
		{
			base.OnConfigChanged();
			// A new threshold makes every stored pivot invalid, so everything is reset before the
			// new value is kept.
			double percentage = Parse.ToDouble(GetParameterValue(ParameterType.Multiplier));
			if (percentage != _percentage)
			{
				Reset();
			}
			_percentage = percentage;
			_zzlineConfig = (GetParameterValue(ParameterType.ZigZag) as LineConfig);
			if (_bottomTwinIndicator == null)
			{
				_bottomTwinIndicator = CreateTwinIndicator(CultureResource.MENU_STUDIES_ZIGZAG + ";" + CultureResource.INDICATOR_BOTTOM, _zzlineConfig);
			}
			if (_topTwinIndicator == null)
			{
				_topTwinIndicator = CreateTwinIndicator(CultureResource.MENU_STUDIES_ZIGZAG + ";" + CultureResource.INDICATOR_TOP, _zzlineConfig);
			}
			_topTwinIndicator.IgnoreNumberOfPeriods = true;
			_topTwinIndicator.SeriesVisibility = _topTwinIndicator.SeriesVisibility = SeriesVisibility.Canvas | SeriesVisibility.TableValues;
			// The percentage is formatted with up to three significant digits, so 12.5 shows as
			// 12.5.
			_topTwinIndicator.VisibleTableName = string.Format("{0}({1:G3}%,100%,0)", EnumExtender.ToStringCulture(ZigZagType.Top), _percentage);
			_topTwinIndicator.InternalOrder = 0;
			_topTwinIndicator.LabelVisible = false;
			_topTwinIndicator.DecimalPrecision = DecimalPrecision;
			_bottomTwinIndicator.IgnoreNumberOfPeriods = true;
			_bottomTwinIndicator.SeriesVisibility = _bottomTwinIndicator.SeriesVisibilityState = _topTwinIndicator.SeriesVisibility;
			_bottomTwinIndicator.VisibleTableName = string.Format("{0}({1:G3}%,171,205)", EnumExtender.ToStringCulture(ZigZagType.Bottom), _percentage);
			_bottomTwinIndicator.InternalOrder = 1;
			_bottomTwinIndicator.LabelVisible = false;
			_bottomTwinIndicator.DecimalPrecision = DecimalPrecision;
			base.LineParams = _zzlineConfig;
			base.VisibleName = string.Format("({0},{1:G3})", EnumExtender.ToShortName(IndicatorType.ZigZag), _percentage);
		}

		protected override bool TrueAction()
		{
			// With no records or an error state nothing is calculated, and the call reports false.
			if (ChartX.RecordCount != 0 && !base.HasError)
			{
				return ProcessCalculation();
			}
			return false;
		}

		internal override void Clear()
		{
			base.Clear();
			if (_topTwinIndicator != null)
			{
				_topTwinIndicator.Clear();
			}
			if (_bottomTwinIndicator != null)
			{
				_bottomTwinIndicator.Clear();
			}
		}

		internal static void RegisterParams(Type indicatorCLRType)
		{
			List<IndicatorParameter> parameters = new List<IndicatorParameter>();
			double min = 0.1;
			double max = 100.0;
			// The percentage parameter is created with default 1.0 and bounds 0.1 and 100.
			IndicatorParameter multiplier = IndicatorParameterFactory.CreateMultiplier(CultureResource.INDICATOR_PERCENTAGE_PROPERTY, 1.0, min, max);
			multiplier.Text = CultureResource.ZIGZAG_PERCENT_LABEL;
			multiplier.Description = CultureResource.ZIGZAG_PERCENT_DESCRIPTION;
			parameters.Add(multiplier);
			LineConfig lineConfig = new LineConfig();
			lineConfig.IsFixedColorFromColorScheme = YesNoOption.Yes;
			IndicatorParameter lineParameter = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ZigZag, lineConfig, "ZigZag 1:", null, "Color 1:");
			lineParameter.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
			parameters.Add(lineParameter);
			StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_ZIGZAG, parameters);
		}

		private bool ProcessCalculation()
		{
			ISeriesDataAccess low = GetSourceSeries(SeriesTypeOHLC.Low);
			ISeriesDataAccess high = GetSourceSeries(SeriesTypeOHLC.High);
			do
			{
				// The first bar seeds the pivot as a bottom at its low. IsFirstCalculated marks
				// this seed so it is not blanked later.
				if (base.MainIndex == 0 && low.TimeStamps.Count > 0)
				{
					_zigZagData = new ZigZagData(ZigZagType.Bottom, low.TimeStamps[0], low[0], true);
					AppendValueByType(_zigZagData.DateTime, _zigZagData.Value, _zigZagData.Type);
				}
				if (base.MainIndex > 0)
				{
					// The last bar may still change. Its point is drawn, but the pivot is not
					// advanced, so the confirmed pivot stays the reference.
					bool isLastBar = base.MainIndex == low.RecordCount - 1;
					double value;
					DateTime dateTime;
					if (_zigZagData.Type == ZigZagType.Bottom)
					{
						value = low[base.MainIndex];
						dateTime = low.TimeStamps[base.MainIndex];
						// A lower low extends the current bottom leg. The old bottom is blanked,
						// except the seed from the first bar, which stays as the line's start.
						if (value < _zigZagData.Value)
						{
							if (!_zigZagData.IsFirstCalculated)
							{
								RemoveTickByDateTime(_zigZagData.DateTime);
							}
							if (!isLastBar)
							{
								_zigZagData.Value = value;
								_zigZagData.DateTime = dateTime;
								_zigZagData.Type = ZigZagType.Bottom;
								_zigZagData.IsFirstCalculated = false;
							}
							AppendValueByType(dateTime, value, ZigZagType.Bottom);
						}
						else
						{
							value = high[base.MainIndex];
							dateTime = high.TimeStamps[base.MainIndex];
							// Bottom-to-top reversal. For example, with a bottom at 100 and 5
							// percent, the high must exceed 100 + 100 * 5 / 100 = 105.
							if (value > _zigZagData.Value + _zigZagData.Value * _percentage / 100.0)
							{
								if (!isLastBar)
								{
									_zigZagData.Value = value;
									_zigZagData.DateTime = dateTime;
									_zigZagData.Type = ZigZagType.Top;
									_zigZagData.IsFirstCalculated = false;
								}
								AppendValueByType(dateTime, value, ZigZagType.Top);
							}
						}
					}
					else
					{
						value = high[base.MainIndex];
						dateTime = high.TimeStamps[base.MainIndex];
						// A higher high replaces the previous top. The previous top is always
						// blanked, because the seed pivot is only ever a bottom.
						if (value > _zigZagData.Value)
						{
							RemoveTickByDateTime(_zigZagData.DateTime);
							if (!isLastBar)
							{
								_zigZagData.Value = value;
								_zigZagData.DateTime = dateTime;
								_zigZagData.Type = ZigZagType.Top;
								_zigZagData.IsFirstCalculated = false;
							}
							AppendValueByType(dateTime, value, ZigZagType.Top);
						}
						else
						{
							value = low[base.MainIndex];
							dateTime = low.TimeStamps[base.MainIndex];
							// Top-to-bottom reversal. For example, with a top at 200 and 5
							// percent, the low must fall below 200 - 10 = 190.
							if (value < _zigZagData.Value - _zigZagData.Value * _percentage / 100.0)
							{
								if (!isLastBar)
								{
									_zigZagData.Value = value;
									_zigZagData.DateTime = dateTime;
									_zigZagData.Type = ZigZagType.Bottom;
									_zigZagData.IsFirstCalculated = false;
								}
								AppendValueByType(dateTime, value, ZigZagType.Bottom);
							}
						}
					}
				}
				base.MoveNext();
			}
			while (base.MainIndex < low.RecordCount);
			// The loop stops with MainIndex one past the last record. Stepping back leaves it on
			// the last bar, whose point was not committed to the pivot.
			if (base.MainIndex > 0)
			{
				MainIndex -= 1;
			}
			bool result;
			// The result is also kept in _calculateResult as well as returned.
			_calculateResult = result = PostCalculate();
			return result;
		}

		/// <summary>
		/// Writes a point to the main series and to the twin of its type. If the other twin already
		/// has a value at this timestamp, that value is overwritten with NaN and its table cell
		/// cleared, so one bar does not show as both a top and a bottom. A null twin is skipped.
		/// </summary>
		private void AppendValueByType(DateTime dateTime, double value, ZigZagType type)
		{
			AppendValue(dateTime, value, false);
			if (type == ZigZagType.Bottom)
			{
				if (_bottomTwinIndicator != null)
				{
					_bottomTwinIndicator.AppendValue(dateTime, value, false);
				}
				if (_topTwinIndicator != null && _topTwinIndicator.HasValue(dateTime))
				{
					_topTwinIndicator.AppendValue(dateTime, double.NaN, false);
					// The table cell is cleared only when a panel exists and its chart is updating
					// table values.
					if (_chartPanel != null && _chartPanel.Chart.UpdateTableValues)
					{
						_chartPanel.Chart.AddTableValuesIndicator(dateTime, double.NaN, _topTwinIndicator.LabelForTable, _topTwinIndicator.FullName, _topTwinIndicator.DecimalPrecision, false, false, null);
					}
				}
			}
			else
			{
				if (_bottomTwinIndicator != null && _bottomTwinIndicator.HasValue(dateTime))
				{
					_bottomTwinIndicator.AppendValue(dateTime, double.NaN, false);
					if (_chartPanel != null && _chartPanel.Chart.UpdateTableValues)
					{
						_chartPanel.Chart.AddTableValuesIndicator(dateTime, double.NaN, _bottomTwinIndicator.LabelForTable, _bottomTwinIndicator.FullName, _bottomTwinIndicator.DecimalPrecision, false, false, null);
					}
				}
				if (_topTwinIndicator != null)
				{
					_topTwinIndicator.AppendValue(dateTime, value, false);
				}
			}
		}

		/// <summary>
		/// Blanks a pivot by writing NaN at its timestamp into the main series and both twins. When
		/// the chart updates table values, it also clears both twins' table cells for that
		/// timestamp.
		/// </summary>
		private void RemoveTickByDateTime(DateTime dateTime)
		{
			AppendValue(dateTime, double.NaN, false);
			if (_bottomTwinIndicator != null)
			{
				_bottomTwinIndicator.AppendValue(dateTime, double.NaN, false);
				if (_chartPanel != null && _chartPanel.Chart.UpdateTableValues)
				{
					_chartPanel.Chart.AddTableValuesIndicator(dateTime, double.NaN, _bottomTwinIndicator.LabelForTable, _bottomTwinIndicator.FullName, _bottomTwinIndicator.DecimalPrecision, false, false, null);
				}
			}
			if (_topTwinIndicator != null)
			{
				_topTwinIndicator.AppendValue(dateTime, double.NaN, false);
				if (_chartPanel != null && _chartPanel.Chart.UpdateTableValues)
				{
					_chartPanel.Chart.AddTableValuesIndicator(dateTime, double.NaN, _topTwinIndicator.LabelForTable, _topTwinIndicator.FullName, _topTwinIndicator.DecimalPrecision, false, false, null);
				}
			}
		}
	}
}
