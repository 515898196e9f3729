/*
 * Computes a Donchian Channel study: the main line is the highest high over a configurable number
 * of bars, a twin indicator is the lowest low, and an optional second twin is their midpoint.
 * RegisterParams declares the period and line settings. OnConfigChanged reads those settings,
 * creates or removes the twins, and clears the study when the period changes. TrueAction drives
 * ProcessCalculation, which copies the source highs and lows into two private series, skips the
 * warm-up bars, then appends one value per bar to the main line and to each twin. Clear, Reset and
 * ShowHide pass their effect on to whichever twins exist.
 */
#region Using derective
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;

using JalvaDor.PriceStyles;
using JalvaDor.Indicators.Parameters;

#endregion

namespace JalvaDor.Indicators
{
	using C = CultureResource;

	/// <summary>
	/// Represents The Donchian Channel
	/// </summary>
	[ShortCut(Key.J, ModifierKeys.Control | ModifierKeys.Alt, "Ctrl+Alt+J")]// Shortcut for this study
	public class DonchianChannel : Indicator
	{
		#region Constructors
		/// <summary>
		/// Instantiates new instance of DonchianChannel class
		/// </summary>
		/// <param name="name">The item name.</param>
		/// <param name="chartPanel">The chart panel.</param>
		public DonchianChannel(string name, ChartPanel chartPanel)
            : base(name, chartPanel, C.MENU_STUDIES_DONCHIAN_CHANNEL)
		{
			// Sentinel that no real period equals, so the first OnConfigChanged always sees a
			// change and clears and resets the study.
			_previousPeriods = int.MinValue;
			// Private working copies of the source highs (_maxSeries) and lows (_minSeries); the
			// rolling windows are read from these.
			_maxSeries = new Series("maxSeries", SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Close);

            _minSeries = new Series("minSeries", SeriesTypeEnum.stLineChart, SeriesTypeOHLC.Close);
			Init();
		}

		/// <summary>
		/// Registers the parameters of the study
		/// </summary>
		/// <param name="indicatorCLRType">The type of the study.</param>
		internal static void RegisterParams(Type indicatorCLRType)
		{
			var parameters = new List<IndicatorParameter>();

			var fixedColorScheme = new LineConfig() { IsFixedColorFromColorScheme = YesNoOption.Yes };
			// The average line is drawn dashed and one pixel wide, while the channel line keeps
			// the default style.
			var fixedDashColorScheme = new LineConfig() { IsFixedColorFromColorScheme = YesNoOption.Yes, LineStyle = LinePattern.Dash, LineWidth = 1 };

            var drawings = new List<IndicatorParameter>();

            // The average-line drawing setting goes into its own list, which is handed to the
            // show-average option below rather than registered directly.
            var param0 = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.DonchianChannelAverageLine, fixedDashColorScheme);
            param0.Category = C.PROPERTY_CATEGORY_DRAWING;
            drawings.Add(param0);

            // The period defaults to 20 bars and is limited to the range 2 to 500.
            parameters.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.ptPeriods, 20, 2, 500, null, C.DONCHIAN_CHANNEL_PERIOD_DESCRIPTION));

			var param1 = IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.DonchianChannelLine, fixedColorScheme);
            param1.Category = C.PROPERTY_CATEGORY_DRAWING;
            parameters.Add(param1);


            // The average line is hidden by default (No).
            parameters.Add(IndicatorParameterFactory.CreateYesNoOption(ParameterType.ShowDonchianChannelAverageLine, YesNoOption.No, drawings, YesNoOption.Yes));

			StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, C.MENU_STUDIES_DONCHIAN_CHANNEL, parameters);
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Instructs the study to read its changed configurations and alter itself accordingly
		/// </summary>
		public override void OnConfigChanged()
		{
			base.OnConfigChanged();
			// The period is read first because the bottom-line labels and the clear check below
			// depend on it.
			_periods = Parse.ToInt32(GetParameterValue(ParameterType.ptPeriods));

            _donchianChannelLineConfig = GetParameterValue(ParameterType.DonchianChannelLine) as LineConfig;
            _donchianChannelAverageLineConfig = GetParameterValue(ParameterType.DonchianChannelAverageLine) as LineConfig;

            _showDonchianChannelAverageLine = Parse.ToEnum<YesNoOption>(GetParameterValue(ParameterType.ShowDonchianChannelAverageLine)) == YesNoOption.Yes;

            // The average twin is created only when first needed. When switched off it is removed
            // and nulled, so ProcessCalculation and ShowHide skip it.
            if (_showDonchianChannelAverageLine)
            {
                if (_averageTwinIndicator == null)
                {
                    _averageTwinIndicator = CreateTwinIndicator(C.DONCHIAN_CHANNEL_AVERAGE_LINE_SHORT_LABEL, _donchianChannelAverageLineConfig);                
                    _averageTwinIndicator.ForceLabelVisible = true;
                }
                _averageTwinIndicator.VisibleTableName = C.DONCHIAN_CHANNEL_SHORT_LABEL + "(" + C.DONCHIAN_CHANNEL_AVERAGE_LINE_SHORT_LABEL;
            }
            else
            {
                RemoveTwinIndicador(_averageTwinIndicator);
                _averageTwinIndicator = null;
            }

			// The bottom twin is created only once; its table name is refreshed at the end of this
			// method so that later period changes still reach the label.
			if (_minSeriesTwinIndicator == null)
				_minSeriesTwinIndicator = CreateTwinIndicator(C.DONCHIAN_CHANNEL_SHORT_LABEL + "(" + C.DONCHIAN_CHANNEL_BOTTOM_LINE_SHORT_LABEL + _periods, _donchianChannelLineConfig);

			// A new period invalidates every computed value, so the study and its twins are
			// cleared and recalculated; an unchanged period keeps the existing values.
			if (_previousPeriods != _periods)
			{
				Clear();
				Reset();
				_previousPeriods = _periods;
			}

			LineParams = _donchianChannelLineConfig;


			_minSeriesTwinIndicator.LineParams = _donchianChannelLineConfig;
            if (_showDonchianChannelAverageLine)
            {               
                _averageTwinIndicator.LineParams = _donchianChannelAverageLineConfig;
            }
			// For example, with period 20 the visible name is the short label followed by 20.
			VisibleName = C.DONCHIAN_CHANNEL_SHORT_LABEL + _periods;

			// Only the main line shows a label; the bottom line is named in the legend table only.
			_minSeriesTwinIndicator.LabelVisible = false;
			_minSeriesTwinIndicator.VisibleTableName = C.DONCHIAN_CHANNEL_SHORT_LABEL + "(" + C.DONCHIAN_CHANNEL_BOTTOM_LINE_SHORT_LABEL + _periods;
		}

        /// <summary>
        /// Instructs the study to reset all subsequent calculations
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            if (_minSeriesTwinIndicator != null)
            {
                _minSeriesTwinIndicator.Reset();

            }
            if (_averageTwinIndicator != null)
            {
                _averageTwinIndicator.Reset();

            }
        }

		/// <summary>
		/// Shows/Hides the study
		/// </summary>
		/// <param name="visible">
		/// true - To show the study
		/// false - To hide</param>
		public override void ShowHide(bool visible)
		{
			base.ShowHide(visible);

            // A twin is shown only when the study is visible and the twin's line style is not
            // None; hiding the study always hides its twins.
            if (_averageTwinIndicator != null)
                _averageTwinIndicator.ShowHide(visible ? _averageTwinIndicator.LineParams.LineStyle != LinePattern.None : false);

			if (_minSeriesTwinIndicator != null)
                _minSeriesTwinIndicator.ShowHide(visible ? _minSeriesTwinIndicator.LineParams.LineStyle != LinePattern.None : false);
		}

        ///<summary>performs the actual calculation</summary>
        ///<returns>true to continue the calculation, false to abort</returns>
        protected override bool TrueAction()
        {
            return ProcessCalculation();
        }

        #endregion

        #region Public and Internal methods

        #region Clear

        /// <summary>
		/// Clears the study and its twin indicators
		/// </summary>
		internal override void Clear()
		{
			// The twins and the copied highs and lows are cleared together with the study so that
			// no stale bottom line, average line or window values remain.
			base.Clear();
			_maxSeries.ClearValues();
			_minSeries.ClearValues();
			if (_minSeriesTwinIndicator != null)
				_minSeriesTwinIndicator.Clear();
            if (_averageTwinIndicator != null)
                _averageTwinIndicator.Clear();

		}

		#endregion

		#endregion

		#region Methods

        private bool ProcessCalculation()
        {
            // Index of the first bar with a full window; with 20 periods the first channel value
            // lands on index 19.
            Int32 mainLoop = _periods - 1;
            _highSourceSeries = GetSourceSeries(SeriesTypeOHLC.High);
            _lowSourceSeries = GetSourceSeries(SeriesTypeOHLC.Low);
            _closeSourceSeries = GetSourceSeries(SeriesTypeOHLC.Close);

            // Copies the source bars from MainIndex onward into the working series before any
            // window is read.
            BuildMaxMinSeries(MainIndex);

            // Warm-up: bars before the first full window get no values; only the index advances.
            while (MainIndex < mainLoop && MainIndex < _maxSeries.RecordCount)
            {
                MoveNext();
            }

            while (MainIndex < _maxSeries.RecordCount)
            {
                // Value is read without a check; every working-series record was appended with a
                // timestamp in BuildMaxMinSeries.
                DateTime _timeStamp = _maxSeries.GetTimeStampByIndex(MainIndex).Value;

                // The top line is the maximum of the _periods values that GetValuesBeforeIndex
                // returns for MainIndex; the bottom line below takes the minimum the same way.
                Double _maxValue = _maxSeries.GetValuesBeforeIndex(MainIndex, _periods).Max();

                AppendValue(_timeStamp, _maxValue);//add main line

                Double _minValue = _minSeries.GetValuesBeforeIndex(MainIndex, _periods).Min();

                _minSeriesTwinIndicator.AppendValue(_timeStamp, _minValue);//add min line

                if (_averageTwinIndicator != null)
                {
                    // Midpoint of the channel: a window high of 110 and a window low of 90 give
                    // 100.
                    Double _averageValue = (_maxValue + _minValue) / 2;

                    _averageTwinIndicator.AppendValue(_timeStamp, _averageValue);//add average line
                }
                MoveNext();
            }

            // After the loop MainIndex is one past the last record, so stepping back leaves it on
            // that record for the next call; the guard keeps it from going negative when nothing
            // was processed.
            if (MainIndex > 0)
            {
                MainIndex--;
            }

            // The result of PostCalculate is stored and returned; false aborts the calculation, as
            // TrueAction documents.
            return _calculateResult = PostCalculate();
        }

        private void BuildMaxMinSeries(Int32 startIndex)
        {
            while (startIndex < _highSourceSeries.RecordCount)
            {
                // Bars with no high value are skipped, so the working series can hold fewer
                // records than the source, and their indexes need not match the source.
                if (_highSourceSeries.HasValue(startIndex))
                {
                    DateTime timeStamp = _highSourceSeries.GetTimeStamp(startIndex);
                    // The period ID is looked up in the close series by timestamp; if it is not a
                    // string, the as cast passes null.
                    Object periodID = _closeSourceSeries.GetPeriodID(timeStamp);

                    _maxSeries.AppendValue(timeStamp, _highSourceSeries[startIndex], periodID as String);
                    _minSeries.AppendValue(timeStamp, _lowSourceSeries[startIndex], periodID as String);
                }

                startIndex++;
            }
        }

        #endregion

        #region Fields

		/// <summary>
		/// Mirrors the show-average option; it is set in OnConfigChanged.
		/// </summary>
		private Boolean _showDonchianChannelAverageLine = false;

        private TwinIndicator _minSeriesTwinIndicator;

        private TwinIndicator _averageTwinIndicator;

        private LineConfig _donchianChannelLineConfig;

        private LineConfig _donchianChannelAverageLineConfig;

        private Series _maxSeries;

        private Series _minSeries;

        private Int32 _periods;

        /// <summary>
        /// Period used at the last clear; OnConfigChanged compares it with _periods to detect a
        /// change.
        /// </summary>
        private Int32 _previousPeriods;

        #endregion

        #region Properties

        /// <summary>
        /// Source ChartSeries of high data
        /// </summary>
        private ISeriesDataAccess _highSourceSeries
        {
            get;
            set;
        }

        /// <summary>
        /// Source ChartSeries of low data
        /// </summary>
        private ISeriesDataAccess _lowSourceSeries
        {
            get;
            set;
        }

        /// <summary>
        /// Source ChartSeries of close data
        /// </summary>
        private ISeriesDataAccess _closeSourceSeries
        {
            get;
            set;
        }


		/// <summary>Label to show in legend table</summary>
		public override string LabelForTable
		{
			get
			{
				// Legend text for the top (main) line: the short label, an opening parenthesis,
				// the top-line label and the period, e.g. 20.
				return C.DONCHIAN_CHANNEL_SHORT_LABEL + "(" + C.DONCHIAN_CHANNEL_TOP_LINE_SHORT_LABEL + _periods;
			}
		}

        #endregion
	}
}
