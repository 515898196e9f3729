/*
 * Computes beta, the covariance of two series divided by the result of a Variance helper, for each
 * timestamp. Calculate copies the values of both series into the Covariance and Variance helpers,
 * recomputes both, and then stores the ratio for each date. Update does the same work for a single
 * new date. Changing Periods replaces both helpers, which drops any values they held. OnUpdate
 * fires once for each date whose ratio is written.
 */
using System;
using System.Collections.Generic;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Extensions;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public class Beta : IBetaCorrelationCalculator
    {
        /// <summary>
        /// Keyed by timestamp, and it gets an entry only for dates where both helpers have a result
        /// and the variance is nonzero. Entries are removed only by Clear.
        /// </summary>
        readonly SortedDictionary<DateTime, double> _result;

        private Covariance _covariance;
        private Variance _variance;

        int _periods;
        public int Periods
        {
            get { return _periods; }
            set
            {
                // Setting the same value keeps the current helpers and their data.
                if (_periods != value)
                {
                    _periods = value;
                    _covariance = new Covariance(_periods);
                    _variance = new Variance(_periods);
                }
            }
        }

        Series _mainSeries;
        public Series MainSeries
        {
            get { return _mainSeries; }
            set { _mainSeries = value; }
        }

        Series _secondSeries;
        public Series SecondSeries
        {
            get { return _secondSeries; }
            set { _secondSeries = value; }
        }

        public SortedDictionary<DateTime, double> Result
        {
            get { return _result; }
        }

        public bool IsCalculated
        {
            get
            {
                // True only when both helpers hold the same, nonzero number of results.
                return
                    _covariance.Result.Count == _variance.Result.Count &&
                    _covariance.Result.Count > 0;
            }
        }

        public event EventHandler OnUpdate;

        public Beta()
        {
            _result = new SortedDictionary<DateTime, double>();
            _covariance = new Covariance();
            _variance = new Variance();
            // _periods starts at 0, so assigning -1 counts as a change and replaces the
            // parameterless helpers with Covariance(-1) and Variance(-1).
            Periods = -1;
        }

        public Beta(int periods)
        {
            _result = new SortedDictionary<DateTime, double>();
            _covariance = new Covariance();
            _variance = new Variance();
            // Passing 0 is no change, so the parameterless helpers built just above are kept.
            Periods = periods;
        }

        public void Clear()
        {
            _result.Clear();
            _covariance.Clear();
            _variance.Clear();
        }

        public void Calculate()
        {
            int n = MainSeries.RecordCount;

            // Timestamps come only from the main series. A second-series value at a date where the
            // main series has none is still stored.
            for (int i = 0; i < n; i++)
            {
                AddValues(MainSeries.GetTimeStamp(i));
            }

            if (_covariance.Result.Count > 0)
            {
                _covariance.Clear();
            }

            _covariance.Calculate();
            _variance.Clear();
            _variance.Calculate();

            // Dates that are missing from the variance result, or whose variance is zero, are
            // skipped inside Calculate(date).
            foreach (DateTime date in _covariance.Result.Keys)
            {
                Calculate(date);
            }
        }

        public void Update(DateTime date)
        {
            // The helpers are updated only when the main series has a value at this date.
            if (AddValues(date))
            {
                _covariance.Update(date);
                _variance.Update(date);

                Calculate(date);
            }
        }

        private void Calculate(DateTime date)
        {
            double covariance, variance;

            if (_covariance.Result.TryGetValue(date, out covariance) &&
                _variance.Result.TryGetValue(date, out variance) &&
                variance != 0.0)
            {
                // For example, a covariance of 0.6 and a variance of 0.4 give 1.5, overwriting any
                // earlier value for that date.
                Result[date] = covariance / variance;

                if (OnUpdate != null)
                {
                    // The sender is the boxed date, not this calculator.
                    OnUpdate(date, EventArgs.Empty);
                }
            }
        }

        private bool AddValues(DateTime date)
        {
            double x = MainSeries.GetValueByTimeStamp(date, false);
            double y = SecondSeries.GetValueByTimeStamp(date, false);

            // Each value goes into both helpers, and only when HasValue holds for it.
            if (x.HasValue())
            {
                _covariance.SeriesA[date] = x;
                _variance.SeriesA[date] = x;
            }

            if (y.HasValue())
            {
                _covariance.SeriesB[date] = y;
                _variance.SeriesB[date] = y;
            }

            // Depends on x alone, so a date with no second-series value still counts as added.
            return x.HasValue();
        }
    }
}
