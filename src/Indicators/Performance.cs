/*
 * Plots each close as a percentage change or as 100 times the natural log of its ratio to a
 * reference value. The reference comes from the intraday or end-of-day normalization settings,
 * whichever the chart currently uses. It can be the previous bar, a fixed number, or the close on
 * a chosen or derived date. TrueAction checks its guards, then BuildReferenceValue and
 * ProcessCalculation fill the series and an optional moving average over it. When the reference
 * date is not in the loaded data, the indicator asks the chart's main symbol for history and stops
 * calculating. It starts again from OnHistoricalDataReceived or OnSeriesRequestError once the
 * reply with the matching request ID arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.Extensions;
using JalvaDor.Framework;
using JalvaDor.Indicators.Parameters;
using JalvaDor.PaintObjects;

namespace JalvaDor.Indicators
{
    [ShortCut(Key.H, ModifierKeys.Control | ModifierKeys.Alt, "Ctrl+Alt+H")]
    public class Performance : Indicator
    {
        /// <summary>
        /// Cached parameter values. OnConfigChanged compares fresh values with these to decide
        /// whether the series must be cleared and rebuilt.
        /// </summary>
        private PercentageOrLog _typeCalc;
        private Normalization _intradayOption;
        private DateTime _intradayReferenceDate;
        private double _intradayFixedValue;
        private Normalization _eodOption;
        private DateTime _eodReferenceDate;
        private double _eodFixedValue;
        /// <summary>
        /// NaN means not yet found, positive infinity means each bar is compared with the bar
        /// before it, and any other value is the base every bar is compared with.
        /// </summary>
        private double _referenceValue;
        private ISymbolInfo _symbol;

        /// <summary>
        /// Position in the non-null values up to which moving average points have been appended, so
        /// later passes add only new points.
        /// </summary>
        private int _mmIndex;
        private string _label;

        /// <summary>
        /// True while a history request for the reference date is pending. BuildReferenceValue
        /// returns false during that time, so nothing is calculated.
        /// </summary>
        private bool _isRequestingContentProxy;
        /// <summary>
        /// Context of the pending reference request. Replies are accepted only if their context ID
        /// equals this ID; RequestContext.Empty means nothing is pending.
        /// </summary>
        private RequestContext _requestContentarPrimaria;

        public Performance(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_PERFORMANCE)
        {
            // NaN makes the first BuildReferenceValue call look up a reference.
            _referenceValue = double.NaN;
            _requestContentarPrimaria = RequestContext.Empty;
            Init();
        }

        public override string LabelForTable
        {
            get
            {
                // Reflects the normalization of the current intraday or end-of-day mode at the
                // time it is read.
                return string.Format(
                    CultureResource.INDICATOR_PERFORMANCE_LABEL,
                    EnumExtender.ToShortName(ParameterType.Performance),
                    GetNormalizationLabel());
            }
        }

        public override ISymbolInfo Symbol
        {
            get { return _symbol; }
            // Assigning here does not attach the data handlers. FollowMainSymbol only attaches
            // them when this differs from the chart's main symbol.
            set { _symbol = value; }
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            var typeCalc = Parse.ToEnum<PercentageOrLog>(GetParameterValue(ParameterType.ptTypeCalcPercentageOrLog));
            var intradayOption = Parse.ToEnum<Normalization>(GetParameterValue(ParameterType.ptIntradayOption));
            var intradayReferenceDate = Parse.ToDateTime(GetParameterValue(ParameterType.ptReferenceDateIntraday));
            var intradayFixedValue = Parse.ToDouble(GetParameterValue(ParameterType.ptFixedValueIntraday));

            var eodOption = Parse.ToEnum<Normalization>(GetParameterValue(ParameterType.ptEODOption));
            var eodReferenceDate = Parse.ToDateTime(GetParameterValue(ParameterType.ptReferenceDateEOD));
            var eodFixedValue = Parse.ToDouble(GetParameterValue(ParameterType.ptFixedValueEOD));

            var lbl = (string)GetParameterValue(ParameterType.ptIndicatorLabel);

            // Checked before the new values are stored. Any change clears the plotted values and
            // drops the reference so it is found again with the new settings.
            if (typeCalc != _typeCalc
                || intradayOption != _intradayOption
                || intradayReferenceDate != _intradayReferenceDate
                || intradayFixedValue != _intradayFixedValue
                || eodOption != _eodOption
                || eodReferenceDate != _eodReferenceDate
                || eodFixedValue != _eodFixedValue
                || lbl != _label)
            {
                Clear();
                Reset();
            }

            _typeCalc = typeCalc;
            _intradayOption = intradayOption;
            _intradayReferenceDate = intradayReferenceDate;
            _intradayFixedValue = intradayFixedValue;
            _eodOption = eodOption;
            _eodReferenceDate = eodReferenceDate;
            _eodFixedValue = eodFixedValue;

            _label = lbl;

            LineParams = GetParameterValue(ParameterType.Performance) as LineConfig;
            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;

            VisibleName = string.Format(CultureResource.INDICATOR_PERFORMANCE_NAME, _label, GetNormalizationLabel());

            // The moving average is removed and inserted again on every config change, whether or
            // not anything else changed.
            RemoveMovingAverageIndicator();
            GetMovingAverageIndicatorParameters(ParameterType.Main);
            InsertMovingAverageIndicator(1);
        }

        public override void Reset()
        {
            base.Reset();
            ResetMovingAverageIndicator();

            ResetErrorMessage();
            _isRequestingContentProxy = false;
            // Back to NaN so the next calculation looks up the reference again. _mmIndex is set to
            // 0 so the moving average is appended from the start.
            _referenceValue = Double.NaN;
            _mmIndex = 0;
            // Done last, so a change of main symbol moves the reply handlers before the next
            // request is made.
            FollowMainSymbol();
        }

        internal override void UnSubscribe()
        {
            base.UnSubscribe();
            if (_symbol != null)
            {
                // Detaching keeps the handlers from being attached twice when FollowMainSymbol
                // re-subscribes.
                _symbol.HistoricalDataReceived -= OnHistoricalDataReceived;
                _symbol.SeriesRequestError -= OnSeriesRequestError;
            }
        }

        protected override bool TrueAction()
        {
            // Guards run in order. With no records, an error already set, or a reference still
            // unknown or being requested, nothing is calculated and false is returned.
            if (ChartX.RecordCount == 0)
                return false;
            if (HasError)
                return false;
            if (!BuildReferenceValue())
                return false;
            return ProcessCalculation();
        }

        #region Base Parameters

        internal static void RegisterParams(Type indicatorCLRType)
        {
            var parameters = new List<IndicatorParameter>();

            // Percentage is the default calculation.
            parameters.Add(IndicatorParameterFactory.CreateTypeCalcPercentageOrLog(PercentageOrLog.Percentage));
            parameters.Add(IndicatorParameterFactory.CreateIntradayOptions());
            parameters.Add(IndicatorParameterFactory.CreateEODOptions());
            parameters.Add(IndicatorParameterFactory.CreateLabel(CultureResource.PERFORMANCE_LABEL, null, null));

            parameters.Add(MovingAverageParameterFactory.CreateAddictionalMovingAverage(
                MovingAverageType.None,
                3,
                null,
                2,
                300,
                LinePattern.Solid,
                "0,0,0",
                "sPlainLine*8",
                null,
                null,
                MovingAverageParameterFactory.HiddenProperties.Shift,
                "PercentsFromPrice"));

            var lc = new LineConfig { IsFixedColorFromColorScheme = YesNoOption.Yes };
            lc.LineDrawing = SeriesTypeEnum.stHistogram;

            // The performance line draws as a histogram by default, and the validator allows only
            // line chart or histogram drawing.
            var par = IndicatorParameterFactory.CreateLine(ParameterType.Performance, lc, "0,0,0", "[1]2.0.0");
            par.LineConfigDrawingValidator = ValidationRuleFactory.EnumList(SeriesTypeEnum.stLineChart, SeriesTypeEnum.stHistogram);
            par.Category = CultureResource.PROPERTY_CATEGORY_DRAWING;
            parameters.Add(par);

            parameters.Add(IndicatorParameterFactory.CreateMaxMinScale(ValidationRuleFactory.EnumListFiltered(
                LabelMode.Auto, LabelMode.MaxMin)));

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(
                indicatorCLRType,
                CultureResource.MENU_STUDIES_PERFORMANCE,
                parameters);
        }

        #endregion

        #region Logic methods

        private bool ProcessCalculation()
        {
            int startIndex;
            double newValue, prevValue;

            // For LastPeriod the first bar has no previous bar, so output starts at index 1. Each
            // bar is then compared with the close just before it.
            startIndex = double.IsPositiveInfinity(_referenceValue) ? 1 : 0;
            prevValue = _referenceValue;

            do
            {
                // Continues from MainIndex wherever the previous call left it, so only the
                // remaining records are processed.
                if (MainIndex >= startIndex)
                {
                    if (startIndex == 1)
                        prevValue = MainSeries[MainIndex - 1];

                    // Example with reference 100 and close 105: percentage gives (105-100)/100*100
                    // = 5, and log gives ln(1.05)*100 ≈ 4.879.
                    if (_typeCalc == PercentageOrLog.Percentage)
                        newValue = (MainSeries[MainIndex] - prevValue) / prevValue * 100;
                    else
                        newValue = Math.Log(MainSeries[MainIndex] / prevValue) * 100;

                    AppendValue(MainSeries.GetTimeStamp(MainIndex), newValue, true);
                }

                MoveNext();
            }
            while (MainIndex < MainSeries.RecordCount);

            // Moves back onto the last record so the next call starts at that bar again.
            if (MainIndex > 0)
                MainIndex--;

            DrawMovingAverage();

            return _calculateResult = PostCalculate();
        }

        private void DrawMovingAverage()
        {
            if (!MovingAverageIndicatorIsVisible)
                return;

            var notNullValues = new NotNullSeriesDataAccess(this);
            // The last argument is false only on the first pass after a reset, while _mmIndex is
            // still 0.
            CalculateMovingAverageIndicator(Name, notNullValues.NotNullValues.ToList(), _mmIndex != 0);

            while (_mmIndex < notNullValues.RecordCount)
            {
                AppendMovingAverageValue(notNullValues, _mmIndex);
                _mmIndex += 1;
            }

            // Same step back as in ProcessCalculation, so the last moving average point is
            // appended again on the next pass.
            if (_mmIndex > 0)
                _mmIndex--;
        }

        private string GetNormalizationLabel()
        {
            Normalization option;
            double fixedValue;
            DateTime fixedDate;

            OutCurrentValues(out option, out fixedValue, out fixedDate);

            switch (option)
            {
                case Normalization.FixedDate:
                    // Uses whichever settings, intraday or end-of-day, OutCurrentValues returns
                    // for the chart's current mode.
                    return string.Format(CultureResource.PROPERTY_PERFORMANCE_FIXED_DATE, fixedDate);
                case Normalization.FixedValue:
                    return string.Concat(option.ToShortName(), CultureResource.PROPERTY_PERFORMANCE_FIXED_VALUE, fixedValue);
                default:
                    return option.ToShortName();
            }
        }

        private bool BuildReferenceValue()
        {
            if (_isRequestingContentProxy)
                return false;

            // Close is always the source, and it is refreshed on every call, even when the
            // reference is already known.
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);

            // The out parameter writes straight into _referenceValue. A failed lookup leaves NaN
            // there, so the next calculation tries again.
            if (double.IsNaN(_referenceValue))
                return TryGetReferenceValue(out _referenceValue);
            else
                return true;
        }

        private bool TryGetReferenceValue(out double referenceValue)
        {
            Normalization option;
            double fixedValue;
            DateTime fixedDate;

            OutCurrentValues(out option, out fixedValue, out fixedDate);

            if (option == Normalization.LastPeriod)
            {
                // Positive infinity is the marker ProcessCalculation checks to compare each bar
                // with the bar before it.
                referenceValue = double.PositiveInfinity;
                return true;
            }

            if (option == Normalization.FixedValue)
            {
                referenceValue = fixedValue;
                return true;
            }

            DateTime referenceDate;

            // The date options are derived from the chart's current date. Any option not listed
            // here falls through to the configured fixed date.
            if (option == Normalization.EndLastDay)
                referenceDate = DateTimeExtensions.SubtractDays(ChartX.AECurrentDateTime.Date, 1);
            else if (option == Normalization.EndLastWeek)
                referenceDate = DateTimeExtensions.SubtractDays(DateTimeExtensions.NextEndOfWeek(ChartX.AECurrentDateTime.Date), 7);
            else if (option == Normalization.EndLastMonth)
                referenceDate = DateTimeExtensions.LastDay(ChartX.AECurrentDateTime.Date.SubtractMonths(1));
            else if (option == Normalization.EndLastYear)
            {
                var prevYear = ChartX.AECurrentDateTime.Date;
                // December 1 of the year before the current date, passed through LastDay.
                referenceDate = new DateTime(prevYear.Year - 1, 12, 1).LastDay();
            }
            else
                referenceDate = fixedDate;

            return TryGetReferenceValueByDate(referenceDate, out referenceValue);
        }

        private bool TryGetReferenceValueByDate(DateTime referenceDate, out double referenceValue)
        {
            referenceValue = Double.NaN;

            short tries = 0;

            // The loaded data is searched only when its first bar is not later than the reference
            // date; otherwise history is requested straight away.
            if (MainSeries.TimeStamps[0].Date <= referenceDate.Date)
            {
                DateTime referenceDateToCompare;

                // Each pass offsets the reference date by one more day through SubtractDays and
                // takes the close of the last bar on that date. For example, if nothing is found
                // on the reference date but there is data the day before, the second pass finds
                // it.
                do
                {
                    referenceDateToCompare = DateTimeExtensions.SubtractDays(referenceDate, tries++);

                    var timeStamp = MainSeries.TimeStamps.LastOrDefault(dt => dt.Date == referenceDateToCompare.Date);
                    if (timeStamp != DateTime.MinValue)
                        referenceValue = MainSeries.GetValue(timeStamp);
                }
                // The search stops after 38 dates, when a value is found, or when the date goes
                // before the first loaded bar.
                while (tries < 38
                    && double.IsNaN(referenceValue)
                    && MainSeries.TimeStamps[0].Date <= referenceDateToCompare.Date);
            }

            if (double.IsNaN(referenceValue))
            {
                // The calculation is abandoned here, and it resumes when a reply handler calls
                // OnReceiveReferenceValue.
                RequestReferenceValueByDate(referenceDate);
                return false;
            }

            return true;
        }

        private void OnSeriesRequestError(object sender, RequestErrorArgs e)
        {
            var symbolEx = sender as ISymbolInfo;

            // Errors for other symbols are ignored, and so are errors for requests other than the
            // pending reference request.
            if (symbolEx == null || symbolEx.Code != _symbol.Code)
                return;

            if (e == null)
                return;

            var senderContext = ChartX.GetRequestContext(e.ContextID);

            if (_requestContentarPrimaria.IsEmpty)
                return;

            if (senderContext.IsEmpty)
                return;

            if (senderContext.ID != _requestContentarPrimaria.ID)
                return;

            _isRequestingContentProxy = false;
            // The flag is cleared before recalculating, so BuildReferenceValue does not block. NaN
            // makes OnReceiveReferenceValue set the error message, which then stops TrueAction.
            OnReceiveReferenceValue(double.NaN);
            _requestContentarPrimaria = RequestContext.Empty;
        }

        private void OnHistoricalDataReceived(object sender, HistoricalDataArgs e)
        {
            if (e == null)
            {
                // A reply with no arguments sets the no-data error, even if no reference request
                // is pending.
                SetErrorMessage(CultureResource.MSG_HISTORY_REQUEST_NO_DATA);
                return;
            }

            var senderContext = ChartX.GetRequestContext(e.ContextID);

            if (_requestContentarPrimaria.IsEmpty)
                return;

            if (senderContext.IsEmpty)
                return;

            if (senderContext.ID != _requestContentarPrimaria.ID)
                return;

            _isRequestingContentProxy = false;
            // The returned value is used directly as the reference.
            OnReceiveReferenceValue(e.Value);
            _requestContentarPrimaria = RequestContext.Empty;
        }

        private void RequestReferenceValueByDate(DateTime referenceDate)
        {
            _requestContentarPrimaria = new RequestContext(_symbol);

            _requestContentarPrimaria.BeginDate = referenceDate;

            _requestContentarPrimaria.NominalValues = ChartX.ShowNominalValues;
            _requestContentarPrimaria.RequestReason = SeriesRequestReason.HistoricalData;

            // Sets the symbol, start date, value mode, request reason and a limit of 30 on the
            // context before sending.
            _requestContentarPrimaria.Limit = 30;
            // Set before sending, so calculations wait until the reply arrives.
            _isRequestingContentProxy = true;

            ChartX.RequestSeries(_requestContentarPrimaria);
        }

        private void OnReceiveReferenceValue(double referenceValue)
        {
            // Reset runs first because it sets _referenceValue to NaN. Assigning the value
            // afterwards keeps it, so the Calculate call below skips the lookup.
            Reset();

            _referenceValue = referenceValue;
            if (double.IsNaN(referenceValue))
                SetErrorMessage(CultureResource.PERFORMANCE_INDICATOR_HISTORIC_DATA_ERROR);

            Calculate(true);
            Panel.Refresh();
            ChartX.Update(true);
        }

        /// <summary>
        /// The reference values are asked of the chart's main symbol, and its replies taken, while
        /// it is the main one.
        /// </summary>
        private void FollowMainSymbol()
        {
            // Returns with no change when there is no chart yet or the handlers already follow its
            // main symbol.
            if (ChartX == null || _symbol == ChartX.MainSymbol)
            {
                return;
            }

            UnSubscribe();
            _symbol = ChartX.MainSymbol;
            _symbol.HistoricalDataReceived += OnHistoricalDataReceived;
            _symbol.SeriesRequestError += OnSeriesRequestError;
        }

        private void OutCurrentValues(out Normalization option, out double fixedValue, out DateTime fixedDate)
        {
            // The chart's IsIntraday decides which of the two setting groups applies, and it is
            // read anew on every call.
            if (ChartX.IsIntraday)
            {
                option = _intradayOption;
                fixedValue = _intradayFixedValue;
                fixedDate = _intradayReferenceDate;
            }
            else
            {
                option = _eodOption;
                fixedValue = _eodFixedValue;
                fixedDate = _eodReferenceDate;
            }
        }

        #endregion
    }
}
