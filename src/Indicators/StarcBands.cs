using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Indicators.Parameters;
using JalvaDor.LineStudies;
using JalvaDor.PriceStyles;

namespace JalvaDor.Indicators
{
	/// <summary>
	/// <b>Starc Bands</b> are moving average envelopes that surround a Simple Moving Average of price. 
	/// Centerline of the Bands is in fact the moving average of Period and its Type as specified in Center field of <see cref="MovingAverageParameterFactory.CreateAddictionalMovingAverage"/>. 
	/// The North and South borders are equal to the average true range based moving average, whose 
	/// calculations are the same as <see cref="Atr"/> indicator's ones. 
	/// Borders are used to indicate potential support and resistance levels. 
	/// A close above the upper band is bullish, and a close below the lower band is bearish. 
	/// Horizontal movement within the bands suggests a trading range, and in most cases that is the case.
	/// </summary>
	[ShortCut(Key.N, ModifierKeys.Control | ModifierKeys.Alt, "Ctrl+Alt+N")]
	public class StarcBands : Indicator
	{
		/// <summary>
		/// Holds the centre period together with the ATR algorithm and the twin indicator that
		/// draws the lower band.
		/// </summary>
		private class MovingAverageSpecificParameter
		{
			public int Period { get; set; }
			public AverageTrueRangeAlgorithm AverageTrueRangeAlgorithm { get; set; }

			public TwinIndicator MovingAverageSouthIndicator { get; set; }
		}

		private MovingAverageSpecificParameter _mmCenterPeriod = new MovingAverageSpecificParameter();

		private SeriesTypeOHLC _seriesSource;
		private SeriesTypeOHLC _previousSeriesSource;
		private MovingAverageType _mmATRType;
		private int _mmATRPeriod;
		private double _multiplier;
		private int _previousMMCenterPeriod;
		private int _previousMMATRPeriod;
		private LineConfig _sbLineConfig;
		private int _mmIndex;

		#region Implementation of VisibleIndicator
		/// <summary>
		/// Gets a short label for Indicators and Orders tables.
		/// </summary>
		public override string LabelForTable
		{
			get
			{
				return string.Format(CultureResource.STARC_BANDS_SHORT_LABEL,
										_mmCenterPeriod.Period, _mmATRPeriod, _multiplier);
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="StarcBands"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="chartPanel">The chart panel.</param>
		public StarcBands(string name, ChartPanel chartPanel)
			: base(name, chartPanel, CultureResource.MENU_STUDIES_STARC_BANDS)
		{
			_mmIndex = 0;
			// int.MinValue cannot match any parsed period, so the first OnConfigChanged always
			// clears and resets.
			_previousMMATRPeriod = int.MinValue;
			_previousMMCenterPeriod = int.MinValue;
			_previousSeriesSource = SeriesTypeOHLC.Unknown;

			_mmCenterPeriod.AverageTrueRangeAlgorithm = new AverageTrueRangeAlgorithm();
			DecimalPrecision = 4;
			InternalOrder = 0;
			Init();
		}

		#region Overrides of Indicator
		/// <summary>
		/// Called when [config changed].
		/// </summary>
		public override void OnConfigChanged()
		{
			base.OnConfigChanged();

			_seriesSource = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSeries));
			
			// Center Line
			_mmCenterPeriod.Period = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriodsMM));

			// Starc Bands
			_multiplier = Parse.ToDouble(GetParameterValue(ParameterType.Multiplier));
			_mmATRType = (MovingAverageType)GetParameterValue(ParameterType.MovingAverage2);
			_mmATRPeriod = Parse.ToInt32(GetParameterValue(ParameterType.PeriodsMM2));

			_sbLineConfig = GetParameterValue(ParameterType.StarcBands) as LineConfig;

			// Only a change of source series or of either period clears and resets the computed
			// values. A change of multiplier, averaging type or line style alone keeps the
			// existing data.
			if (_previousSeriesSource != _seriesSource ||
				_previousMMATRPeriod != _mmATRPeriod ||
				_previousMMCenterPeriod != _mmCenterPeriod.Period)
			{
				Clear();
				Reset();

				_previousSeriesSource = _seriesSource;
				_previousMMATRPeriod = _mmATRPeriod;
				_previousMMCenterPeriod = _mmCenterPeriod.Period;
			}
			
			LineParams = _sbLineConfig;
			VisibleName = string.Format(CultureResource.STARC_BANDS_SHORT_LABEL,
							_mmCenterPeriod.Period, _mmATRPeriod, _multiplier);

			// The twin indicator that holds the lower band is created only once and then reused on
			// later config changes.
			if (_mmCenterPeriod.MovingAverageSouthIndicator == null)
			{
				_mmCenterPeriod.MovingAverageSouthIndicator = CreateTwinIndicator(CultureResource.STARC_BANDS_SHORT_LABEL,
																_sbLineConfig);
			}

			_mmCenterPeriod.MovingAverageSouthIndicator.LineParams = _sbLineConfig;
			_mmCenterPeriod.MovingAverageSouthIndicator.LabelVisible = false;
			_mmCenterPeriod.MovingAverageSouthIndicator.VisibleTableName =
				string.Format(
					CultureResource.STARC_BANDS_SHORT_LABEL,
					_mmCenterPeriod.Period, _mmATRPeriod, _multiplier);

			// The lower band is given the same four-decimal precision as the upper band set in the
			// constructor.
			_mmCenterPeriod.MovingAverageSouthIndicator.DecimalPrecision = 4;

			_mmCenterPeriod.MovingAverageSouthIndicator.InternalOrder = 2;

			{	//Moving Average indicator
				// The centre moving average indicator is removed and inserted again on every
				// config change so that it picks up the current parameters.
				RemoveMovingAverageIndicator();

				GetMovingAverageIndicatorParameters(JalvaDor.PriceStyles.Candles.Ⴐ(841159041, 5, 5L));

				InsertMovingAverageIndicator(1);

				MovingAverageIndicador.LabelVisible = false;
				MovingAverageIndicador.VisibleTableName = VisibleName + InternalUtils.Ⴃ('i', null, 7, 1637810557) + MovingAverageIndicador.VisibleName;
			}
		}
		/// <summary>
		/// Resets this instance.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			if (_mmCenterPeriod.MovingAverageSouthIndicator != null)
			{
				_mmCenterPeriod.MovingAverageSouthIndicator.Reset();
			}

			_mmCenterPeriod.AverageTrueRangeAlgorithm.Reset();
			_mmIndex = 0;
		}

		/// <summary>
		/// Shows or hides indicator
		/// </summary>
		/// <param name="visible">Indicates whether indicator must be shown or hided.</param>
		public override void ShowHide(bool visible)
		{
			base.ShowHide(visible);

			if (_mmCenterPeriod.MovingAverageSouthIndicator != null)
				_mmCenterPeriod.MovingAverageSouthIndicator.ShowHide(visible && _mmCenterPeriod.MovingAverageSouthIndicator.LineParams.LineStyle != LinePattern.None);
		}

		/// <summary>
		/// Specifies additional actions in condition True.
		/// </summary>
		/// <returns></returns>
		protected override bool TrueAction()
		{
			// Nothing is calculated when the chart has no records or the indicator is in error. In
			// that case the method returns false.
			if (ChartX.RecordCount != 0)
			{
				if (!HasError)
				{
					return ProcessCalculation();
				}
			}

			return false;
		}
		#endregion

		#region Overrides of Indicator
		/// <summary>
		/// For internal use only.
		/// </summary>
		internal override void Clear()
		{
			base.Clear();

			if (_mmCenterPeriod.MovingAverageSouthIndicator != null)
			{
				_mmCenterPeriod.MovingAverageSouthIndicator.Clear();
			}

			_mmCenterPeriod.AverageTrueRangeAlgorithm.Clear();
		}
		#endregion

		#region Class Methods
		internal static void RegisterParams(Type indicatorCLRType)
		{
			var parameters = new List<IndicatorParameter>();

			//General
			parameters.Add(IndicatorParameterFactory.CreateSourceSeries(SeriesTypeOHLC.Close, ParameterType.ptSourceSeries));
			
			//Center
			var technicalParameter = MovingAverageParameterFactory.CreateAddictionalMovingAverage(
				MovingAverageType.Simple,
				10, null, 2.0, 500,
				LinePattern.Dash,
				CultureResource.CENTER_MOVING_AVERAGE_TYPE, CultureResource.CENTER_MOVING_AVERAGE_TYPE_DESCRIPTION,
				CultureResource.CENTER_MOVING_AVERAGE_PERIOD, CultureResource.CENTER_MOVING_AVERAGE_PERIOD_DESCRIPTION,
				MovingAverageParameterFactory.HiddenProperties.Shift, 
				JalvaDor.PriceStyles.Candles.Ⴐ(841159032, 5, 11L));

			// Only these five averaging methods are offered for the centre line.
			technicalParameter.EnumValidator = ValidationRuleFactory.EnumList<MovingAverageType>(new[]
			{
				MovingAverageType.Simple,
				MovingAverageType.Exponential,
				MovingAverageType.Damped,
				MovingAverageType.Weighted,
				MovingAverageType.Triangular
			});
			parameters.Add(technicalParameter);
				
			//Starc Bands
			var typeParameter = MovingAverageParameterFactory.CreateMovingAverage(
				JalvaDor.PriceStyles.Candles.Ⴐ(841159037, 0, 11L), ParameterType.MovingAverage2, MovingAverageType.Damped, CultureResource.DESCRIPTION_METHOD_MM_ATR);

			typeParameter.Name = CultureResource.INDICATOR_PARAMETER_METHOD_MM_ATR;
			parameters.Add(typeParameter);

			// The ATR period defaults to 10 and is limited to the range 2 to 500.
			var periodParameter = IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM2, 10, 2, 500, null, CultureResource.DESCRIPTION_INDICATOR_AVERAGE_TRUE_RANGE);
			periodParameter.Name = CultureResource.INDICATOR_PARAMETER_PERIOD_MM_ATR;
			parameters.Add(periodParameter);

			// The multiplier defaults to 1.0 and is limited to the range 0.01 to 100.0.
			var multiplerParameter = IndicatorParameterFactory.CreateMultiplier(JalvaDor.PriceStyles.Candles.Ⴐ(841159034, 7, 4L), 1.0, 0.01, 100.0);
			multiplerParameter.Text = CultureResource.CHANNEL_MULTIPLIER_LABEL;
			multiplerParameter.Description = CultureResource.CHANNEL_MULTIPLIER_DESCRIPTION;
			parameters.Add(multiplerParameter);

			//lines
			LineConfig lineConfig = new LineConfig
			{
				IsFixedColorFromColorScheme = YesNoOption.Yes
			};
			var lineslParameter = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.StarcBands, lineConfig, JalvaDor.PriceStyles.Candles.Ⴐ(841159032, 5, 11L), null, JalvaDor.PriceStyles.Candles.Ⴐ(841159032, 5, 7L));
			lineslParameter.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
			parameters.Add(lineslParameter);

			StockChartX_IndicatorsParameters.RegisterIndicatorParameters(
				indicatorCLRType,
				CultureResource.MENU_STUDIES_STARC_BANDS,
				parameters);
		}

		private bool ProcessCalculation()
		{
			bool calculateResult;

			// Order matters: the centre average and the ATR must be current before the bands read
			// them by index.
			MainSeries = GetSourceSeries(_seriesSource);
			CalculateAndDrawMovingAverage(MainSeries);
			CalculateATR();
			CalculateAndDrawStarcBands();

			_calculateResult = calculateResult = PostCalculate();

			return calculateResult;
		}

		private void CalculateAndDrawStarcBands()
		{
			var center = _mmCenterPeriod.Period;
			var atr = _mmATRPeriod;

			// The alignment offset is the longer of the two periods, except when the centre period
			// is longer, where it is one less. Example: centre 10, ATR 10 gives back 10; centre
			// 20, ATR 10 gives back 19.
			var back = Math.Max(center, atr);
			if (center > atr)
			{
				back = center - 1;
			}

			DateTime timeStamp = default(DateTime);
			while (MainIndex < MainSeries.RecordCount)
			{
				var historyIndex = MainIndex - back;

				// Bars before the alignment offset have no paired ATR and centre value, so no band
				// point is appended for them.
				if (historyIndex >= 0)
				{
					timeStamp = MainSeries.GetTimeStamp(MainIndex);

					double curAtr;
					double movingAverageResult;

					if (center > atr)
					{
						// When the centre period is longer, the ATR index is shifted forward by
						// the period difference less one so that both values refer to the same
						// bar. Example: centre 20, ATR 10, MainIndex 19 gives historyIndex 0 and
						// ATR index 9.
						curAtr = _mmCenterPeriod.AverageTrueRangeAlgorithm[historyIndex + (center - atr) - 1];
						movingAverageResult = MovingAverageIndicador[historyIndex];
					}
					else if (atr > center)
					{
						curAtr = _mmCenterPeriod.AverageTrueRangeAlgorithm[historyIndex];
						// When the ATR period is longer, the moving average index is shifted
						// forward by one plus the period difference. Example: centre 10, ATR 14,
						// MainIndex 14 gives historyIndex 0 and moving average index 5.
						movingAverageResult = MovingAverageIndicador[historyIndex + 1 + (atr - center)];
					}
					else
					{
						curAtr = _mmCenterPeriod.AverageTrueRangeAlgorithm[historyIndex];
						movingAverageResult = MovingAverageIndicador[historyIndex + 1];
					}

					// The upper band is written to this indicator and the lower band to the twin,
					// each at the centre value plus or minus multiplier times ATR, with the same
					// timestamp so the two series stay in step.
					AppendValue(timeStamp, movingAverageResult + _multiplier * curAtr, false);

					if (_mmCenterPeriod.MovingAverageSouthIndicator != null)
					{
						_mmCenterPeriod.MovingAverageSouthIndicator.AppendValue(timeStamp,
							movingAverageResult - _multiplier * curAtr, false);
					}
				}

				MoveNext();
			}

			// Steps back one bar after the loop so that the last bar is processed again on the
			// next pass as it updates.
			if (MainIndex > 0)
			{
				MainIndex -= 1;
			}
		}

		private void CalculateATR()
		{
			_mmCenterPeriod.AverageTrueRangeAlgorithm.SetConfig(
				GetSourceSeries(SeriesTypeOHLC.Close),
				GetSourceSeries(SeriesTypeOHLC.Low),
				GetSourceSeries(SeriesTypeOHLC.High),
				_mmATRPeriod,
				_mmATRType);

			// A full calculation runs only when the band cursor is at the start. After that, only
			// the newest values are updated.
			if (MainIndex == 0)
			{
				_mmCenterPeriod.AverageTrueRangeAlgorithm.Calculate(short.MaxValue);
			}
			else
			{
				_mmCenterPeriod.AverageTrueRangeAlgorithm.Update();
			}
		}

		private void CalculateAndDrawMovingAverage(ISeriesDataAccess source)
		{
			// When the centre moving average indicator is hidden, its values are neither
			// calculated nor appended.
			if (!MovingAverageIndicatorIsVisible)
				return;

			{
				// The third argument requests an incremental calculation once at least one value
				// has been appended.
				CalculateMovingAverageIndicator(Name, source.Values, _mmIndex != 0);

				// Every moving average value not appended yet is appended, since the bands read
				// the centre line by record; then the index steps back one so the last value is
				// recalculated.
				while (_mmIndex < source.RecordCount)
				{
					AppendMovingAverageValue(source, _mmIndex);

					_mmIndex += 1;
				}

				if (_mmIndex > 0)
				{
					_mmIndex -= 1;//prev history
				}
			}
		}
		#endregion
	}
}
