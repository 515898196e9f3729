/*
 * Keeps a rolling covariance between two aligned series of values taken from a
 * BetaCorrelationBase, one result per date. For each date found in both of that calculator's
 * Result and ResultB, it stores the two values and their product, keeps only the newest Periods
 * dates, and writes mean(A·B) − mean(A)·mean(B) into Result. Calculate() runs the base calculator
 * and replays every date it produced, while Update(date) feeds a single new date through the same
 * path.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public class Covariance : IBetaCorrelationBaseCalculator
    {
        private const short SERIES_A = 0;
        private const short SERIES_B = 1;
        private const short SERIES_AB = 2;

        private BetaCorrelationBase _baseCalculator;
        /// <summary>
        /// Three windows keyed by the SERIES_* constants, kept on identical date keys so one trim
        /// removes the same date from each.
        /// </summary>
        private ConcurrentDictionary<short, SortedDictionary<DateTime, double>> _seriesValues;
        private SortedDictionary<DateTime, double> _result;
        private int _periods;

        public int Periods {
            get { return _periods; }
            set { _periods = value; }
        }

        public SortedDictionary<DateTime, double> SeriesA {
            get { return _baseCalculator.SeriesA; }
        }

        public SortedDictionary<DateTime, double> SeriesB { 
            get { return _baseCalculator.SeriesB; } 
        }

        public SortedDictionary<DateTime, double> Result {
            get { return _result; }
        }

        public Covariance() {
            _baseCalculator = new BetaCorrelationBase();
            _result = new SortedDictionary<DateTime, double>();
            _seriesValues = new ConcurrentDictionary<short, SortedDictionary<DateTime, double>>();

            // -1 is the value when no period count is given, and Calculate() does nothing while
            // Periods is below 2.
            Periods = -1;

            _seriesValues[SERIES_A] = new SortedDictionary<DateTime, double>();
            _seriesValues[SERIES_B] = new SortedDictionary<DateTime, double>();
            _seriesValues[SERIES_AB] = new SortedDictionary<DateTime, double>();
        }

        public Covariance(int periods) :this()
        {
            Periods = periods;
        }

        public void Clear()
        {
            _result.Clear();
            _seriesValues[SERIES_A].Clear();
            _seriesValues[SERIES_B].Clear();
            _seriesValues[SERIES_AB].Clear();
        }

        public void Calculate()
        {
            if (Periods < 2) {
                return;
            }

            // The base calculator must be calculated first, because the loop below reads its
            // Result keys.
            _baseCalculator.Calculate();

            foreach (DateTime key in _baseCalculator.Result.Keys)
            {
                Calculate(key);
            }
        }

        /// <summary>
        /// Unlike Calculate(), this path does not check Periods before computing.
        /// </summary>
        public void Update(DateTime date) {
            _baseCalculator.Update(date);

            Calculate(date);
        }

        private void Calculate(DateTime date)
        {
            double aVal, bvVal;

            // A date is used only when both base results contain it, so the windows never hold one
            // series without the other.
            if (_baseCalculator.Result.TryGetValue(date, out aVal) && 
                _baseCalculator.ResultB.TryGetValue(date, out bvVal))
            {
                _seriesValues[SERIES_A][date] = aVal;
                _seriesValues[SERIES_B][date] = bvVal;

                double valAB = aVal * bvVal;
                _seriesValues[SERIES_AB][date] = valAB;

                //remove older one
                if (_seriesValues[SERIES_A].Count > Periods)
                {
                    // The oldest date is always the first key of the sorted dictionary. Since each
                    // call adds at most one date, removing one entry brings the count back to
                    // Periods.
                    DateTime firstDate = _seriesValues[SERIES_A].Keys.First();
                    _seriesValues[SERIES_A].Remove(firstDate);
                    _seriesValues[SERIES_B].Remove(firstDate);
                    _seriesValues[SERIES_AB].Remove(firstDate);
                }

                //only calculate covariance if have all the first set data
                if (_seriesValues[SERIES_A].Count != Periods)
                {
                    return;
                }

                if ((_seriesValues[SERIES_A].Count + 
                     _seriesValues[SERIES_B].Count + 
                     _seriesValues[SERIES_AB].Count )/3 != Periods)
                {
                    throw new IndexOutOfRangeException("Invalid series indexes("+ _seriesValues[SERIES_A].Count +", " + _seriesValues[SERIES_B].Count + " and "
                        + _seriesValues[SERIES_AB].Count + ")");
                }

                // Sums each whole window. These are then divided by Periods, which at this point
                // equals every window's count.
                Dictionary<short, double> seriesSum = new Dictionary<short, double>();
                foreach (var entry in _seriesValues)
                {
                    seriesSum[entry.Key] = 0;
                    foreach(var vals in _seriesValues[entry.Key])
                    {
                        seriesSum[entry.Key] += vals.Value;
                    }
                }

                double avgA = seriesSum[SERIES_A] / Periods;
                double avgB = seriesSum[SERIES_B] / Periods;

                double avgAB = seriesSum[SERIES_AB] / Periods;

                // This is population covariance. For Periods 3 with A = 1,2,3 and B = 2,4,6: avgA
                // 2, avgB 4, avgAB 28/3 ≈ 9.333, so the result is 1.333.
                Result[date] = avgAB - avgA*avgB;
            }
        }
    }
}
