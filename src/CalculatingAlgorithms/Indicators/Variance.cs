/*
 * Computes a rolling population variance of the base calculator's ResultB values over the last
 * Periods dates, as the mean of the squares minus the square of the mean. Calculate replays every
 * date of the base result, while Update feeds one new date after updating the base calculator.
 * Both paths go through the private Calculate(date). That method keeps two date-keyed windows, one
 * of values and one of their squares, and writes a result only when the windows hold exactly
 * Periods entries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public class Variance : IBetaCorrelationBaseCalculator
    {
        #region Private Constants

        private const short SERIES_A = 0;
        private const short SERIES_AA = 1;
        #endregion

        #region Private Variables

        private BetaCorrelationBase _baseCalculator;
        /// <summary>
        /// Window of base values under SERIES_A and of their squares under SERIES_AA; both hold the
        /// same dates.
        /// </summary>
        private ConcurrentDictionary<short, SortedDictionary<DateTime, double>> _averages;
        #endregion

        #region Public Properties

        public int Periods { get; set; }
        public SortedDictionary<DateTime, double> SeriesA
        {
            get
            {
                return _baseCalculator.SeriesA;
            }
        }
        public SortedDictionary<DateTime, double> SeriesB
        {
            get
            {
                return _baseCalculator.SeriesB;
            }
        }
        public SortedDictionary<DateTime, double> Result { get; private set; }
        #endregion

        #region Constructor

        public Variance()
        {
            _baseCalculator = new BetaCorrelationBase();
            Result = new SortedDictionary<DateTime, double>();
            _averages = new System.Collections.Concurrent.ConcurrentDictionary<short, System.Collections.Generic.SortedDictionary<System.DateTime, double>>();
            // With -1, Calculate returns at once until Periods is set to 2 or more.
            Periods = -1;
            _averages[SERIES_A] = new SortedDictionary<DateTime, double>();
            _averages[SERIES_AA] = new SortedDictionary<DateTime, double>();
        }
        public Variance(int periods) : this()
        {
            Periods = periods;
        }
        #endregion

        #region Public Methods

        public void Clear()
        {
            Result.Clear();
            _averages[SERIES_A].Clear();
            _averages[SERIES_AA].Clear();
        }
        public void Calculate()
        {
            if (Periods < 2)
                return;

            _baseCalculator.Calculate();

            // Iterates the base Result keys, but each date is looked up in ResultB, so dates
            // missing there are skipped.
            foreach (DateTime item in _baseCalculator.Result.Keys)
                Calculate(item);
        }
        public void Update(DateTime date)
        {
            _baseCalculator.Update(date);
            Calculate(date);
        }
        #endregion

        #region Private Methods

        private void Calculate(DateTime date)
        {
            double baseValue, value;
            if (!_baseCalculator.ResultB.TryGetValue(date, out baseValue))
                return;

            _averages[SERIES_A][date] = baseValue;
            value = baseValue * baseValue;
            _averages[SERIES_AA][date] = value;

            // Only the earliest key is dropped per call, so the window stays at Periods entries
            // only when each call adds one new date.
            if (_averages[SERIES_A].Count > Periods)
            {
                var key = _averages[SERIES_A].Keys.First();
                _averages[SERIES_A].Remove(key);
                _averages[SERIES_AA].Remove(key);
            }
            // Dates before the window first fills get no result.
            if (_averages[SERIES_A].Count != Periods)
                return;

            if (_averages[SERIES_A].Count != _averages[SERIES_AA].Count)
                throw new IndexOutOfRangeException("Error, trying Average A: " + _averages[SERIES_A].Count + " and Average AA: " + _averages[SERIES_AA].Count);

            var results = new Dictionary<short, double>();

            foreach (var key in _averages)
            {
                results[key.Key] = 0.0d;

                foreach (var item in _averages[key.Key])
                    results[key.Key] += item.Value;
            }

            double averageA = results[SERIES_A] / Periods;
            double averageAA = results[SERIES_AA] / Periods;

            // For example, with Periods 3 and values 1, 2, 3, averageA is 2 and averageAA is 14/3,
            // so the result is about 0.667.
            Result[date] = averageAA - (averageA * averageA);
        }
        #endregion
    }
}
