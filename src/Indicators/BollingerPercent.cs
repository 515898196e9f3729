/*
 * Computes a Bollinger percent series from a chosen price series and plots it as a chart
 * indicator, either as a raw value or scaled to a percentage. OnConfigChanged reads the user
 * parameters, clears and resets earlier output when a calculation input changes, then copies those
 * inputs into the shared calculator held in _bollingerPercent. TrueAction skips work when there
 * are no records or an error is flagged, and otherwise runs ProcessCalculation. That method walks
 * the source records from the current MainIndex onward and appends one value per record once
 * enough periods exist. RegisterParams declares the parameters, their defaults and their allowed
 * ranges.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

using JalvaDor.Indicators;
using JalvaDor.PriceStyles;

namespace JalvaDor.Indicators
{
    [ShortCut(System.Windows.Input.Key.Y, System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Shift, "Ctrl+Shift+Y")]
    public partial class BollingerPercent : Indicator
    {
        private SeriesTypeOHLC _seriesType;
        private PercentageOrAbsolute _percentageOrAbsolute;
        /// <summary>
        /// Holds the multiplier, moving average type, period count and symmetry flag, and
        /// OnConfigChanged compares new settings against these stored values to decide whether to
        /// clear.
        /// </summary>
        private readonly CalculatingAlgorithms.Indicators.BollingerPercent _bollingerPercent;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MSInternal", "CA908:AvoidTypesAndNamespacesFromInternalModules",
            Justification = "CLI to be visible in the CLI It will be used to set the data series")]
        public BollingerPercent(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_BOLLINGER_PERCENT)
        {
            _bollingerPercent = new CalculatingAlgorithms.Indicators.BollingerPercent();

            // Starting at Unknown means the first configuration with a real series type counts as
            // a change and triggers Clear and Reset.
            _seriesType = SeriesTypeOHLC.Unknown;
            ShowValueMarker = true;
            CanShowColorIndicatorOnLastValueMarker = true;
            HasMaxMinLines = true;
            Init();
        }


        public override void Reset()
        {
            base.Reset();
            // The calculator is reset along with the base state so a rebuild does not carry over
            // earlier results.
            _bollingerPercent.Reset();
        }

        /// <summary>
        /// Event called when the indicator configuration is changed
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();
            SeriesTypeOHLC seriesType = Parse.ToEnum<SeriesTypeOHLC>(GetParameterValue(ParameterType.ptSourceSeries));
            PercentageOrAbsolute percentageOrAbsolute = Parse.ToEnum<PercentageOrAbsolute>(GetParameterValue(ParameterType.ptTypeCalcPercentageOrAbsolute));

            MovingAverageType maType = (MovingAverageType)GetParameterValue(ParameterType.MovingAverage);
            Double Multiplier = Parse.ToDouble(GetParameterValue(ParameterType.Multiplier));
            int Periods = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));
            Boolean isSymmetric = Parse.ToEnum<YesNoOption>(GetParameterValue(ParameterType.Symmetrize)) == YesNoOption.Yes ? true : false;

            // Only calculation inputs are compared here; switching between percentage and absolute
            // is not among them.
            if (seriesType != _seriesType || Multiplier != _bollingerPercent.Multiplier ||
                maType != _bollingerPercent.MovingAverageType || Periods != _bollingerPercent.Periods ||
                isSymmetric != _bollingerPercent.IsSymmetric)
            {
                Clear();
                Reset();
            }

            // These fields are assigned only after the comparison above, so that comparison always
            // sees the previous settings.
            _seriesType = seriesType;
            _percentageOrAbsolute = percentageOrAbsolute;

            _bollingerPercent.Multiplier = Multiplier;
            _bollingerPercent.MovingAverageType = maType;
            _bollingerPercent.Periods = Periods;
            _bollingerPercent.IsSymmetric = isSymmetric;

            // Percentage mode shows two decimals and a "%" label, while absolute mode shows four
            // decimals and no label.
            if (_percentageOrAbsolute == PercentageOrAbsolute.Percentage)
            {
                ResetDecimalPrecision(2);
                if (_chartPanel != null)
                    _chartPanel.AdditionalSymbolLabel = "%";
            }
            else
            {
                ResetDecimalPrecision(4);
                if (_chartPanel != null)
                    _chartPanel.AdditionalSymbolLabel = string.Empty;
            }
            VisibleName = Convert.ToString(GetParameterValue(ParameterType.ptIndicatorLabel));
            LineParams = GetParameterValue(ParameterType.ptIndicatorLine) as LineConfig;
            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;

            ConfigurateMaxMinLines();
        }


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        protected override Boolean TrueAction()
        {
            // With no records there is nothing to compute, so false is returned and
            // ProcessCalculation is never reached.
            if(ChartX.RecordCount == 0)
                return false;
            if(HasError)
                return false;
            return ProcessCalculation();
        }

        internal static void RegisterParams(System.Type indicatorCLRType)
        {
            IndicatorParameter typeAbosolutePercentageParam = Parameters.IndicatorParameterFactory.CreateTypeCalcPercentageOrAbsolute(PercentageOrAbsolute.Absolute);
            typeAbosolutePercentageParam.Description = string.Format(CultureResource.VALUE_PERCENTAGE_ABSOLUTE_DESCRIPTION, CultureResource.MENU_STUDIES_BOLLINGER_PERCENT);
            // The deviation multiplier defaults to 2.0 and accepts values from 0.01 to 100.
            IndicatorParameter StdDevUpDown = Parameters.IndicatorParameterFactory.CreateMultiplier(CultureResource.DEVIATION, 2.0, 0.01, 100);
            StdDevUpDown.ShowInLabel = true;
            StdDevUpDown.LabelSeparator = ", ";
            // The period count defaults to 9 and accepts values from 2 to 500.
            IndicatorParameter periodsUpDown = Parameters.IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 9, 2, 500);
            periodsUpDown.ShowInLabel = true;

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_BOLLINGER_PERCENT,
                new List<IndicatorParameter>
			    {
                    Parameters.MovingAverageParameterFactory.CreateMovingAverage(CultureResource.SMA_NAME, ParameterType.MovingAverage, MovingAverageType.Simple, CultureResource.SIMPLE_MOVING_AVERAGE),
                    periodsUpDown,
                    Parameters.IndicatorParameterFactory.CreateSourceSeries(SeriesTypeOHLC.Close, ParameterType.ptSourceSeries),
                    StdDevUpDown,
				    typeAbosolutePercentageParam,
                    Parameters.IndicatorParameterFactory.CreateSymmetrize(YesNoOption.No),
				    Parameters.IndicatorParameterFactory.CreateLabel(CultureResource.BOLLINGER_PERCENT_LABEL), 
                    Parameters.IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ptIndicatorLine, null, CultureResource.MENU_STUDIES_BOLLINGER_PERCENT, null, CultureResource.COLOR_RED), 
                    Parameters.IndicatorParameterFactory.CreateMaxMinLines(),
                    Parameters.IndicatorParameterFactory.CreateScaleParameter(null, ValidationRuleFactory.EnumListFiltered(new object[] { LabelMode.Auto, LabelMode.MaxMin }))
			    });
        }


        #region private methods
        private Boolean ProcessCalculation()
        {
            Int32 index;
            Double value;
            // The source is chosen by the stored series type, which defaults to Close in the
            // registered parameters.
            Object source = GetSourceSeries(_seriesType);
            _bollingerPercent.SetSource((ISeriesDataAccess)source);
            _bollingerPercent.Calculate(short.MaxValue);
            Boolean Result = false;

            // The loop starts at the current MainIndex, so a later call carries on from where the
            // previous one stopped.
            while (MainIndex < ((ISeriesDataAccess)source).RecordCount)
            {
                // Record 0 is skipped, and the calculator is updated once for each later record.
                if (MainIndex != 0)
                {
                    _bollingerPercent.Update();

                    // The calculator's output is offset by the warm-up length. For example, with
                    // Periods 9 and MainIndex 10, index is 2, while MainIndex values below 8 give
                    // a negative index and append nothing.
                    index = MainIndex - (_bollingerPercent.Periods - 1);
                    if (index >= 0)
                    {
                        DateTime timeStamp = ((ISeriesDataAccess)source).GetTimeStamp(MainIndex);
                        value = (Double)_bollingerPercent[index];

                        // A raw result of 0.75 becomes 75 in percentage mode.
                        if (_percentageOrAbsolute == PercentageOrAbsolute.Percentage)
                            value *= 100;

                        AppendValue(timeStamp, value);
                        // The max and min lines are fed with the calculator index, while the value
                        // uses the source timestamp taken at MainIndex.
                        CalculateMaxMinLines(index, timeStamp);
                    }
                }

                MoveNext();
            }

            // After the loop, MainIndex equals the record count. Stepping back by one leaves it on
            // the last record, so the next call processes that record again.
            if (MainIndex > 0)
                MainIndex -= 1;

            // The outcome of PostCalculate becomes both the return value and the stored
            // _calculateResult.
            Result = PostCalculate();
            _calculateResult = Result;

            return Result;
        }
        #endregion
    }
}
