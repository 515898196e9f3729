/*
 * Computes a three-average oscillator from closing prices. For each bar it takes a short, a medium
 * and a long simple average, then expresses the short and long ones as their ratio to the medium
 * minus one, so the medium average becomes the zero line. OnConfigChanged reads the periods and
 * line settings and creates the two twin indicators that carry those ratios, and it must run
 * before TrueAction, which uses them. TrueAction either rebuilds every series from the first close
 * or recomputes only the last bar. It then checks the last two bars for a crossing of the two
 * ratio lines and shows how many bars ago that crossing happened.
 */
namespace JalvaDor.Indicators
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using JalvaDor.Extensions;
    using JalvaDor.Indicators.Parameters;
    #endregion

    [ShortCut(Key.J, ModifierKeys.Control, "Ctrl+J")]
    public class DIDIIndex : Indicator
    {
        #region Constants
        const string _defaultLabelDidiIndex = "";
        #endregion

        #region Private Fields
        /// <summary>
        /// Per-bar simple averages of the close, indexed like the close series; entries before a
        /// full window hold NaN.
        /// </summary>
        List<double> _seriesShort;
        List<double> _seriesLong;
        List<double> _seriesMedium;
        /// <summary>
        /// Slot 0 holds short/medium - 1 and slot 1 holds long/medium - 1. Both slots start null
        /// and are first filled by ResetSeries, so the non-update branch of CalculateDIDI has to
        /// run before the update branch.
        /// </summary>
        List<double>[] _seriesIndicators = new List<double>[2];
        /// <summary>
        /// Set in OnConfigChanged from PeriodsMM3 (medium), PeriodsMM1 (short) and PeriodsMM2
        /// (long).
        /// </summary>
        int _mediumPeriod;
        int _shortPeriod;
        int _longPeriod;
        /// <summary>
        /// Twin indicators that plot slot 0 and slot 1 of _seriesIndicators; created once, in
        /// OnConfigChanged.
        /// </summary>
        TwinIndicator _shortAverage;
        TwinIndicator _longAverage;
        ISeriesDataAccess _closeSeries;
        #endregion

        #region Constructors
        public DIDIIndex(string name, ChartPanel chartPanel)
            : base(name, chartPanel, CultureResource.MENU_STUDIES_DIDI_INDEX)
        {
            ShowValueMarker = true;
            _seriesShort = new List<double>();
            _seriesLong = new List<double>();
            _seriesMedium = new List<double>();
            DecimalPrecision = 6;
            Init();
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// This method is used setting some variables to their values
        /// </summary>
        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            // The twins are created only on the first call; later calls reuse them and only
            // refresh their settings.
            if (_shortAverage == null)
            {
                _shortAverage = CreateTwinIndicator(CultureResource.MENU_STUDIES_SHORT_AVERAGE, null);
                _shortAverage.DecimalPrecision = 6;
            }

            if (_longAverage == null)
            {
                _longAverage = CreateTwinIndicator(CultureResource.MENU_STUDIES_LONG_AVERAGE, null);
                _longAverage.DecimalPrecision = 6;
            }

            // RegisterParams declares these same three parameter types, so a change to one mapping
            // must be made in both places.
            _shortPeriod = Parse.ToInt32(GetParameterValue(ParameterType.PeriodsMM1));
            _longPeriod = Parse.ToInt32(GetParameterValue(ParameterType.PeriodsMM2));
            _mediumPeriod = Parse.ToInt32(GetParameterValue(ParameterType.PeriodsMM3));

            // AdditionalLine2 styles this indicator's own line, the zero line that stands for the
            // medium average, while ptIndicatorLine styles the short twin and AdditionalLine1 the
            // long twin. A value that isn't a LineConfig leaves the previous style in place.
            object objParamLineMediumAverage = GetParameterValue(ParameterType.AdditionalLine2);
            if (objParamLineMediumAverage is LineConfig)
            {
                LineParams = (LineConfig)objParamLineMediumAverage;
            }
            object objParamLineDidi = GetParameterValue(ParameterType.ptIndicatorLine);
            if (objParamLineDidi is LineConfig)
            {
                _shortAverage.LineParams = objParamLineDidi as LineConfig;
            }
            object objParamLineShortAverage = GetParameterValue(ParameterType.AdditionalLine1);
            if (objParamLineShortAverage is LineConfig)
            {
                _longAverage.LineParams = (LineConfig)objParamLineShortAverage;
            }
            string objParamLabel = GetParameterValue(ParameterType.ptIndicatorLabel) as string;
            // With label X and a medium period of 8 the name reads "X 8"; a null label leaves only
            // the space and the period.
            VisibleName = string.Format("{0} {1}", objParamLabel, _mediumPeriod);

            // Orders the zero line first, then the short ratio line, then the long ratio line.
            InternalOrder = 0;
            _shortAverage.InternalOrder = 1;
            _longAverage.InternalOrder = 2;

            _shortAverage.LabelVisible = true;
            _longAverage.LabelVisible = true;

            // Each twin is labelled with its bare period, e.g. "3" for a short period of 3.
            _shortAverage.VisibleName = _shortPeriod.ToString();
            _longAverage.VisibleName = _longPeriod.ToString();

            _shortAverage.VisibleTableName = objParamLabel + CultureResource.MENU_STUDIES_SHORT_AVERAGE_TABLE_VALUES;
            _longAverage.VisibleTableName = objParamLabel + CultureResource.MENU_STUDIES_LONG_AVERAGE_TABLE_VALUES;

            Panel.ScaleConfig = DefaultScaleConfig;
            SeriesVisibility = SeriesVisibility.Canvas;

        }

        /// <summary>
        /// Validates the source data and calculates the indicator
        /// </summary>
        /// <returns></returns>
        protected override bool TrueAction()
        {
            _closeSeries = GetSourceSeries(SeriesTypeOHLC.Close);      // Getting the source series
            // Without closes nothing can be computed, so the method reports the error and stops
            // before any series is touched.
            if (_closeSeries == null)
            {
                ProcessError(string.Format(CultureResource.INDICATOR_ERROR_SERIES_UNAVAILABE, FullName), IndicatorErrorType.ShowErrorMessage);
                return false;
            }

            // CanUpdate picks the single-bar update or the full rebuild. The crossing check reads
            // the fresh twin values, so it has to follow the calculation.
            CalculateDIDI(CanUpdate);
            CheckNeedleful(2);
            _calculateResult = PostCalculate();

            // The data error is shown only when both twins are empty; otherwise any earlier error
            // is cleared. The PostCalculate result is returned either way.
            if (_shortAverage.RecordCount == 0 && _longAverage.RecordCount == 0)
            {
                ProcessError(CultureResource.INDICATOR_ERROR_INSUFICCIENT_DATA, IndicatorErrorType.ShowErrorMessage);
            }
            else
            {
                ClearError();
            }

            ApplyLastClose();

            return _calculateResult;
        }
        #endregion

        #region Static Methods

        internal static void RegisterParams(Type indicatorCLRType)
        {
           
            #region "DIDIIndex" params

            // Each entry's ParameterType is the key OnConfigChanged reads back, so the types here
            // and there must match.
            var didiIndexParams = new List<IndicatorParameter>();
            didiIndexParams.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM3, 8, 2, 500,
                                                                 CultureResource.MENU_STUDIES_MEDIUM_AVERAGE,
                                                                 CultureResource.DESCRIPTION_STUDIES_MEDIUM_AVERAGE));
            didiIndexParams.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM1, 3, 2, 500,
                                                                 CultureResource.MENU_STUDIES_SHORT_AVERAGE,
                                                                 CultureResource.DESCRIPTION_STUDIES_SHORT_AVERAGE));
            didiIndexParams.Add(IndicatorParameterFactory.CreatePeriod(ParameterType.PeriodsMM2, 20, 2, 500,
                                                                 CultureResource.MENU_STUDIES_LONG_AVERAGE,
                                                                 CultureResource.DESCRIPTION_STUDIES_LONG_AVERAGE));


            didiIndexParams.Add(IndicatorParameterFactory.CreateLabel(CultureResource.MENU_STUDIES_DIDI_INDEX_LABEL,
                                                                null));
            didiIndexParams.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.AdditionalLine2,
                                                                null, CultureResource.MENU_STUDIES_MEDIUM_AVERAGE));
            didiIndexParams.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.ptIndicatorLine,
                                                  null, CultureResource.MENU_STUDIES_SHORT_AVERAGE));
            didiIndexParams.Add(IndicatorParameterFactory.CreateOnlyLineChart(ParameterType.AdditionalLine1,
                                                                null, CultureResource.MENU_STUDIES_LONG_AVERAGE, null, "#FF910000"));

            #endregion

            StockChartX_IndicatorsParameters.RegisterIndicatorParameters(indicatorCLRType, CultureResource.MENU_STUDIES_DIDI_INDEX,
                                                                         didiIndexParams);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces every per-bar list and clears both twins, so a full rebuild starts from empty
        /// instead of appending after earlier values. It needs the twins that OnConfigChanged
        /// creates.
        /// </summary>
        private void ResetSeries()
        {
            _seriesShort = new List<double>();
            _seriesMedium = new List<double>();
            _seriesLong = new List<double>();

            _shortAverage.ClearValues();
            _longAverage.ClearValues();
            _seriesIndicators[0] = new List<double>();
            _seriesIndicators[1] = new List<double>();
        }
        #region Calculations

        /// <summary>
        /// This method is used to calculate didi index average
        /// It calls CalculateAverage so once is handled in here
        /// </summary>
        /// <param name="isUpdate">Is model updated</param>
        private void CalculateDIDI(bool isUpdate)
        {
            #region Update Calculations
            // The update branch assumes the close series and every list end at the same bar. It
            // recomputes the averages at the last close position, passes each list's last index,
            // and then repeats the ratios with the same NaN guards.
            if (isUpdate)
            {
                DateTime recordLastBar;
                int position;

                position = _closeSeries.RecordCount - 1;          // We get the postion

                Ex.Update(_seriesShort, _seriesShort.Count - 1, CalculateAverage(_shortPeriod, position, _closeSeries));
                Ex.Update(_seriesMedium, _seriesMedium.Count - 1, CalculateAverage(_mediumPeriod, position, _closeSeries));
                Ex.Update(_seriesLong, _seriesLong.Count - 1, CalculateAverage(_longPeriod, position, _closeSeries));

                // A ratio is formed only when both of its averages have values. Otherwise NaN is
                // stored, so no line shows before the needed windows fill.
                if (_seriesShort.Last().HasValue() && _seriesMedium.Last().HasValue())
                {
                    Ex.Update(_seriesIndicators[0], _seriesIndicators[0].Count - 1, _seriesShort.Last() / _seriesMedium.Last() - 1);
                }
                else
                {
                    Ex.Update(_seriesIndicators[0], _seriesIndicators[0].Count - 1, double.NaN);
                }

                if (_seriesLong.Last().HasValue() && _seriesMedium.Last().HasValue())
                {
                    Ex.Update(_seriesIndicators[1], _seriesIndicators[1].Count - 1, _seriesLong.Last() / _seriesMedium.Last() - 1);
                }
                else
                {
                    Ex.Update(_seriesIndicators[1], _seriesIndicators[1].Count - 1, double.NaN);
                }

                recordLastBar = _closeSeries.GetTimeStamp(position);

                // The main series gets 0 at this bar, drawing the medium average as the zero line.
                AppendValue(recordLastBar, 0, false);
                _shortAverage.AppendValue(recordLastBar, _seriesIndicators[0].Last(), false);
                _longAverage.AppendValue(recordLastBar, _seriesIndicators[1].Last(), false);
            }
            #endregion
            #region Not Update Calculations
            else
            {
                DateTime recordLastBar;

                #region Initialization avoiding persistance
                ResetSeries();
                #endregion

                // Every list grows by one entry per bar in step, so index i in each list matches
                // bar i of the close series.
                for (int i = 0; i < _closeSeries.RecordCount; i++)
                {
                    #region Calculation of averages

                    _seriesShort.Add(CalculateAverage(_shortPeriod, i, _closeSeries));
                    _seriesMedium.Add(CalculateAverage(_mediumPeriod, i, _closeSeries));
                    _seriesLong.Add(CalculateAverage(_longPeriod, i, _closeSeries));

                    if (_seriesShort[i].HasValue() && _seriesMedium[i].HasValue())
                    {
                        // Example: a short average of 10.5 over a medium of 10 gives 10.5 / 10 - 1
                        // = 0.05, a short average 5% above the medium.
                        _seriesIndicators[0].Add(_seriesShort[i] / _seriesMedium[i] - 1);
                    }
                    else
                    {
                        _seriesIndicators[0].Add(double.NaN);
                    }

                    if (_seriesLong[i].HasValue() && _seriesMedium[i].HasValue())
                    {
                        _seriesIndicators[1].Add(_seriesLong[i] / _seriesMedium[i] - 1);
                    }
                    else
                    {
                        _seriesIndicators[1].Add(double.NaN);
                    }

                    #endregion

                    recordLastBar = _closeSeries.GetTimeStamp(i);
                    AppendValue(recordLastBar, 0, false);  // This function automatically adds the value the next index
                    _shortAverage.AppendValue(recordLastBar, _seriesIndicators[0][i], false);
                    _longAverage.AppendValue(recordLastBar, _seriesIndicators[1][i], false);
                }
            }
            #endregion 
        }

        /// <summary>
        /// Takes the simple average over the period bars ending at index. When index + 1 - period
        /// is negative, the loop condition fails at once and the result is NaN. For example, period
        /// 3 at index 1 starts at -1 and exits, while period 3 at index 4 sums bars 2, 3 and 4.
        /// </summary>
        private double CalculateAverage(int period, int index, ISeriesDataAccess series)
        {
            // The sum starts as NaN and becomes 0 only at the first present value, so a window
            // with no values returns NaN rather than 0.
            double sum = double.NaN;

            for (int i = index + 1 - period; i <= index && i >= 0; i++)
            {
                if (!series.HasValue(i))   // If we do not have value in series we continue
                {
                    continue;
                }
                
                if (!sum.HasValue())       // If there is no sum it will be zero
                {
                    sum = 0;
                }

                sum += series[i];             // We calculate
            }
             
            return sum / period;
        }

        /// <summary>
        /// Looks for a crossing between the short and long ratio lines over the last countSeries
        /// bars. It writes into MeterTitleArea how many bars ago the latest crossing happened. The
        /// title is empty when there is no crossing or there are too few records.
        /// </summary>
        private void CheckNeedleful(int countSeries)
        {
            int iCountDiverKeep;     // Index of the last crossing
            int k;                  // The main count
            bool successful;        // Is there a crossing
            string meterLegend;

            int index;
            
            index = _shortAverage.RecordCount - countSeries; // Last bar before the countSeries

            iCountDiverKeep = index;
            successful = false;

            if (_shortAverage.RecordCount < countSeries + 1)
            {
                MeterTitleArea = "";
                return;
            }

            // Starts at index, which is RecordCount - countSeries, and reads k - 1, so the
            // guard above needs at least countSeries + 1 records to keep k - 1 from going below
            // zero. With countSeries 2, only the last two bar pairs are examined.
            for (k = index; k < _shortAverage.RecordCount; k++)
            {
                // Both lines on the same side at k - 1 and at k, touching included, means no
                // crossing; only a strict change of side counts. Later crossings overwrite earlier
                // ones, so the most recent is kept.
                if ((_shortAverage[k - 1] <= _longAverage[k - 1] && _shortAverage[k] <= _longAverage[k]) ||
                    (_shortAverage[k - 1] >= _longAverage[k - 1] && _shortAverage[k] >= _longAverage[k]))
                {
                    continue;
                }

                successful = true;
                iCountDiverKeep = k;
            }

            // Example with 100 records: a crossing between bars 98 and 99 gives k = 99 and a title
            // of "0"; one between bars 97 and 98 gives k = 98 and a title of "1".
            if (!successful)
            {
                meterLegend = "";
            }
            else
                meterLegend = (_shortAverage.RecordCount - iCountDiverKeep - 1).ToString();

            MeterTitleArea = meterLegend;
        }
        #endregion 
        #endregion
    }
}
