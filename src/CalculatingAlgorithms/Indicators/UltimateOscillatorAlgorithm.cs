/*
 * Computes an Ultimate Oscillator from close and low series and a true-range source over three
 * look-back periods. SetPeriods must run first: it stores the periods, clears state when they
 * change, and sorts them to find BiggestPeriod. For each bar from index 1, buying pressure is
 * derived, then each period's ratio of summed buying pressure to summed true range, then a
 * weighted blend once the largest period is covered. Results are stored offset by BiggestPeriod,
 * which GetValueBySeriesIndex reverses.
 */
namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    using System;
    using System.Collections.Generic;

    public partial class UltimateOscillatorAlgorithm : CalculatingAlgorithmBase
    {
        #region Fields
        private List<double> _secondAVG;
        private List<double> _thirdAVG;
        private int _firstPeriod;
        private int _secondPeriod;
        private int _biggestPeriod;
        /// <summary>
        /// Entry k holds the buying pressure of bar k+1, since bar 0 has no previous close.
        /// </summary>
        private List<double> _listBuyingPressure;
        private List<double> _listUltimateOscillator;
        /// <summary>
        /// The three periods sorted ascending, each paired with its average list and Cycle, its
        /// 1-based position in the SetPeriods arguments, which decides its weight.
        /// </summary>
        private List<BPPeriods> _listSizeComparison;
        #endregion

        #region Properties
        public int BiggestPeriod
        {
            get { return _biggestPeriod; }
            private set { _biggestPeriod = value; }
        }
        public TrueRange TrueRangeSource { get; private set; }
        public DoubleAdapterList CloseValueSource { get; private set; }
        public DoubleAdapterList HighValueSource { get; private set; }
        public DoubleAdapterList LowValueSource { get; private set; }
        #endregion

        #region Constructors
        public UltimateOscillatorAlgorithm()
        {
            CloseValueSource = new DoubleAdapterList();
            HighValueSource = new DoubleAdapterList();
            LowValueSource = new DoubleAdapterList();
            _listBuyingPressure = new List<double>();
            TrueRangeSource = new TrueRange();
            _firstAVG = new List<double>();
            _secondAVG = new List<double>();
            _thirdAVG = new List<double>();
            _listUltimateOscillator = new List<double>();
            _listSizeComparison = new List<BPPeriods>();
        }
        #endregion

        #region Methods
        public void Reset()
        {
            base.Reset();

            TrueRangeSource.Reset();
            TrueRangeSource.Clear();

            _listBuyingPressure.Clear();

            _firstAVG.Clear();
            _secondAVG.Clear();
            _thirdAVG.Clear();
            _listUltimateOscillator.Clear();
        }

        public void SetPeriods(int firstPeriod, int secondPeriod, int thirdPeriod)
        {
            // Only a changed period clears computed lists; repeating the same values keeps them
            // but still rebuilds the sorted list.
            var isResetList = (_firstPeriod != firstPeriod)
                              || (_secondPeriod != secondPeriod)
                              || (_thirdPeriod != thirdPeriod);
            _firstPeriod = firstPeriod;
            _secondPeriod = secondPeriod;
            _thirdPeriod = thirdPeriod;

            if (isResetList)
            {
                Reset();
            }

            _listSizeComparison.Clear();
            _listSizeComparison.Add(new BPPeriods() { AVGValues = _firstAVG, Periods = _firstPeriod, Cycle = 1 });
            _listSizeComparison.Add(new BPPeriods() { AVGValues = _secondAVG, Periods = _secondPeriod, Cycle = 2 });
            _listSizeComparison.Add(new BPPeriods() { AVGValues = _thirdAVG, Periods = _thirdPeriod, Cycle = 3 });
            // Ascending sort puts the largest period at index 2; with 7, 14, 28 in any order,
            // BiggestPeriod becomes 28.
            _listSizeComparison.Sort((one, other) => one.Periods.CompareTo(other.Periods));
            var biggestPeriodStruct = _listSizeComparison[2];
            BiggestPeriod = biggestPeriodStruct.Periods;
        }

        protected override void ProcessCalculation(short points)
        {
            TrueRangeSource.Calculate(short.MaxValue);
            // Starts at 1 because buying pressure needs the previous bar's close.
            for (int i = 1; i < CloseValueSource.Count; i++)
            {
                CalculateBuyingPressure(i);

                // A period's sum needs that many buying-pressure entries, which exist once i
                // reaches the period: at i = 7 a 7-period sum reads entries 6 down to 0.
                if (i >= _firstPeriod)
                {
                    CalculateAVG(i, _firstPeriod, _firstAVG);
                }

                if (i >= _secondPeriod)
                {
                    CalculateAVG(i, _secondPeriod, _secondAVG);
                }

                if (i >= _thirdPeriod)
                {
                    CalculateAVG(i, _thirdPeriod, _thirdAVG);
                }

                if (i >= BiggestPeriod)
                {
                    CalculateUltimateOscillator(i);
                }
            }
        }

        protected override void ProcessUpdating(int sourceIndex)
        {
            if (sourceIndex > 0)
            {
                // True range is updated before the averages below read it.
                TrueRangeSource.Update();
                CalculateBuyingPressure(sourceIndex);
                if (sourceIndex >= _firstPeriod)
                {
                    CalculateAVG(sourceIndex, _firstPeriod, _firstAVG);
                }

                if (sourceIndex >= _secondPeriod)
                {
                    CalculateAVG(sourceIndex, _secondPeriod, _secondAVG);
                }

                if (sourceIndex >= _thirdPeriod)
                {
                    CalculateAVG(sourceIndex, _thirdPeriod, _thirdAVG);
                }

                if (sourceIndex >= BiggestPeriod)
                {
                    CalculateUltimateOscillator(sourceIndex);
                }
            }
        }

        internal double GetValueBySeriesIndex(int mainSeriesIndex)
        {
            // Oscillator values begin at bar BiggestPeriod, so earlier bars give NaN; with
            // BiggestPeriod 28, bar 30 maps to stored value 2.
            if ((mainSeriesIndex - BiggestPeriod) < 0)
            {
                return double.NaN;
            }

            return this[mainSeriesIndex - BiggestPeriod];
        }

        private void CalculateUltimateOscillator(int i)
        {
            var firstPeriodStruct = _listSizeComparison[2];
            var valuesFirstPeriod = firstPeriodStruct.AVGValues;
            var secondPeriodStruct = _listSizeComparison[1];
            var valuesSecondPeriod = secondPeriodStruct.AVGValues;
            var thirdPeriodStruct = _listSizeComparison[0];
            var valuesThirdPeriod = thirdPeriodStruct.AVGValues;
            var diff = i - BiggestPeriod;

            for (var index = diff; index < valuesFirstPeriod.Count; index++)
            {
                var valueLastAVG = valuesFirstPeriod[index];
                // Shorter-period lists start earlier, so they are read shifted by the period
                // difference: with 7, 14, 28 and index 0 (bar 28), the 14 list is read at 14 and
                // the 7 list at 21, both also bar 28.
                var valueSecondPeriodCycle = valuesSecondPeriod[index + (firstPeriodStruct.Periods - secondPeriodStruct.Periods)];
                var valueThirdPeriodCycle = valuesThirdPeriod[index + (firstPeriodStruct.Periods - thirdPeriodStruct.Periods)];
                var values = new double[3];

                // Cycle restores argument order, so the first period passed to SetPeriods gets
                // weight 4, the second 2 and the third 1, whatever their sizes.
                values[thirdPeriodStruct.Cycle - 1] = valueThirdPeriodCycle;
                values[secondPeriodStruct.Cycle - 1] = valueSecondPeriodCycle;
                values[firstPeriodStruct.Cycle - 1] = valueLastAVG;

                // Weights sum to 7, so with all three ratios at 0.5 the result is 100 * 3.5 / 7 =
                // 50.
                var valueUL = 100 * ((4 * values[0]) + (2 * values[1]) + (values[2])) / 7;

                Insert(index, valueUL);
            }
        }

        private void CalculateAVG(int i, int periodNumber, List<double> avgList)
        {
            double totalFromBuying = 0;
            double totalFromTrueRange = 0;
            // Sums entries i-1 down to i-periodNumber, the buying pressure of bars
            // i-periodNumber+1 through i.
            for (int j = i - 1; j >= (i - periodNumber); j--)
            {
                totalFromBuying += _listBuyingPressure[j];
                totalFromTrueRange += TrueRangeSource[j];
            }

            var diff = i - periodNumber;
            // A zero true-range sum gives an infinite or NaN ratio under double division.
            var value = totalFromBuying / totalFromTrueRange;

            // An existing entry is overwritten, so recomputing a bar replaces its value instead of
            // appending.
            if (diff < avgList.Count)
            {
                avgList[diff] = value;
            }
            else
            {
                avgList.Add(value);
            }
        }

        private void CalculateBuyingPressure(int i)
        {
            // Close minus the lower of this bar's low and the previous close; close 12, low 10,
            // previous close 9 gives 3.
            double minimunOfCandle_LastClose = Math.Min(LowValueSource[i], CloseValueSource[i - 1]);
            double value = CloseValueSource[i] - minimunOfCandle_LastClose;
            var diff = i - 1;

            if (diff < _listBuyingPressure.Count)
            {
                _listBuyingPressure[diff] = value;
            }
            else
            {
                _listBuyingPressure.Add(value);
            }
        }

        private struct BPPeriods
        {
            public int Cycle { get; set; }
            public int Periods { get; set; }
            public List<double> AVGValues { get; set; }
        }
        #endregion
    }
}
