/*
 * Computes MACD as the difference between a short and a long exponential moving average of the
 * close series, and a signal line as an exponential moving average of those differences.
 * TrueAction either clears and rebuilds from the first record or, when CanUpdate holds, restarts
 * at the last record. ProcessCalculation walks the chart records and appends each MACD and signal
 * point through virtual hooks that subclasses override. Period changes from OnConfigChanged reset
 * all three averages and the stored MACD values.
 */
using System;
using System.Collections.Generic;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Extensions;

namespace JalvaDor.Indicators
{
	
	public abstract class MACDBase : Indicator
	{
        private ExponentialMovingAverage _shortMovingAverage;
        private ExponentialMovingAverage _longMovingAverage;
		private int _shortPeriod;
		private int _longPeriod;
		private int _signalPeriod;
		internal TwinIndicator _signalTwinIndicator;

        private bool _isNoGaps;

        /// <summary>
        /// Start of the short window that ends at MainIndex; for example, MainIndex 30 with period
        /// 12 gives 19.
        /// </summary>
        protected int ShortPeriodIndex
        {
            get { return MainIndex - (ShortPeriod - 1); }
        }

        protected int LongPeriodIndex
        {
            get { return MainIndex - (LongPeriod - 1); }
        }

        protected ExponentialMovingAverage SignalMovingAverage { get; private set; }

        protected int ShortPeriod
        {
            get
            {
                return _shortPeriod;
            }
            set
            {
                // Reset runs only on a real change, so reapplying the same configuration keeps the
                // computed values.
                if (_shortPeriod != value)
                {
                    _shortPeriod = value;
                    _shortMovingAverage.Periods = value;
                    Reset();
                }
            }
        }

        protected int LongPeriod
        {
            get
            {
                return _longPeriod;
            }
            set
            {
                if (_longPeriod != value)
                {
                    _longPeriod = value;
                    _longMovingAverage.Periods = value;
                    Reset();
                }
            }
        }

        protected int SignalPeriod
        {
            get
            {
                return _signalPeriod;
            }
            set
            {
                if (_signalPeriod != value)
                {
                    _signalPeriod = value;
                    SignalMovingAverage.Periods = value;
                    Reset();
                }
            }
        }

        protected List<double> MACDValues { get; set; }

        /// <summary>
        /// Returns the smaller start index, which belongs to the longer period. With MainIndex 30,
        /// short 12 and long 26, this gives min(19, 5) = 5.
        /// </summary>
        protected int MACDIndex
        {
            get
            {
                if (LongPeriodIndex >= ShortPeriodIndex)
                {
                    return ShortPeriodIndex;
                }
                else
                {
                    return LongPeriodIndex;
                }
            }
        }

        /// <summary>
        /// Continuing the example with signal period 9, this is 5 - 8 = -3, so that record gets a
        /// MACD value but no signal value.
        /// </summary>
        protected int SignalIndex
        {
            get { return MACDIndex - (SignalPeriod - 1); }
        }

        protected string Label { get; set; }

        public MACDBase(string name, ChartPanel chartPanel, string visibleName)
            : base(name, chartPanel, visibleName)
        {
            // The averages and MACDValues are created before Init, because the period setters and
            // Reset use them.
            _shortMovingAverage = new ExponentialMovingAverage(1, 0);
            _longMovingAverage = new ExponentialMovingAverage(1, 0);
            BaseLine = 0;
            MACDValues = new List<double>();
            SignalMovingAverage = new ExponentialMovingAverage(1, 0);
            ShowValueMarker = true;
            CanShowColorIndicatorOnLastValueMarker = true;
            Init();
        }

        public override void Reset()
        {
            base.Reset();
            _shortMovingAverage.Reset();
            _longMovingAverage.Reset();
            SignalMovingAverage.Reset();
            MACDValues.Clear();
        }

        public override void OnConfigChanged()
        {
            base.OnConfigChanged();

            ShortPeriod = Parse.ToInt32(GetParameterValue(ParameterType.MACDShortPeriod));
            LongPeriod = Parse.ToInt32(GetParameterValue(ParameterType.MACDLongPeriod));
            SignalPeriod = Parse.ToInt32(GetParameterValue(ParameterType.MACDSignal));

            Panel.ScaleConfig = GetParameterValue(ParameterType.ptIndicatorScale) as ScaleConfig;
            Label = GetParameterValue(ParameterType.ptIndicatorLabel) as String;
        }

        protected override bool TrueAction()
        {
            // MainSeries must be set before MainIndex is taken from its record count.
            MainSeries = GetSourceSeries(SeriesTypeOHLC.Close);

            if (!CanUpdate)
            {
                Clear();
            }
            else
            {
                // In update mode, the loop resumes at the newest record instead of rebuilding from
                // the start.
                MainIndex =  MainSeries.RecordCount - 1;
            }
            ProcessCalculation(CanUpdate);

            return PostCalculate();
        }

        protected void ProcessCalculation(bool isUpdate)
        {
            _shortMovingAverage.SetSource(MainSeries);
            _longMovingAverage.SetSource(MainSeries);

            _shortMovingAverage.Update();
            _longMovingAverage.Update();

            // Chooses whether chart values and timestamps are looked up with gap-free indexing.
            _isNoGaps = this.ChartX.DataIndexType == DataColletionIndexType.NoGaps;

            int initialIdexOfSeries;

            if (!isUpdate)
            {
                initialIdexOfSeries = 0;
            }
            else
            {
                initialIdexOfSeries = MainIndex;
            }

            int i = initialIdexOfSeries;

            for (; i <= ChartX.RecordCount - 1; i++)
            {                                                                     
                // Records without a value are skipped without calling MoveNext.
                if (!NumericValuesExtensions.HasValue(ChartX.GetValueByIndex(i, this._isNoGaps)))
                {
                    continue;
                }

                // Until both windows fit, no MACD can be formed, so the step only calls MoveNext.
                if (MACDIndex < 0)
                {                                             
                    MoveNext();
                    continue;
                }

                double macdValue = _shortMovingAverage[ShortPeriodIndex] - _longMovingAverage[LongPeriodIndex];
                // Stores the difference at MACDIndex, so the signal average can read it from
                // MACDValues.
                Ex.Update(MACDValues, MACDIndex, macdValue);

                DateTime timeStamp;

                if (!isUpdate)
                { 
                    timeStamp = ChartX.GetTimeStampByIndex(i, this._isNoGaps).Value;
                }
                else
                {
                    // An update appends at the source's last valid time, not at the loop record's
                    // time.
                    timeStamp = MainSeries.LastValidTimeStamp;
                }

                AppendMACDValue(timeStamp, macdValue);

                if (SignalIndex < 0)
                {                                             
                    MoveNext();
                    continue;
                }

                // The signal average is fed the MACD list, not the price series.
                SignalMovingAverage.Source.SetSource(MACDValues);
                SignalMovingAverage.Update();

                AppendSignalValue(timeStamp, SignalMovingAverage[SignalIndex]);                               

                MoveNext();

                // A full rebuild continues through every record. An update stops after its first
                // point that reaches the signal stage.
                if (!isUpdate)
                {
                    continue;
                }

                Ex.Update(SignalMovingAverage, SignalIndex - 1, SignalMovingAverage[SignalIndex - 1]);
                break;
            }
        }
        /// <summary>
        /// The hooks do nothing here. Subclasses override them to store or draw the points.
        /// </summary>
        protected virtual void AppendMACDValue(DateTime timeStamp, double value)
        {            
        }

        protected virtual void AppendSignalValue(DateTime timeStamp, double value)
        {
        }        
	}
}
