/*
 * Rescales two date-keyed input series as percentages of a base value that is reset from time to
 * time. Callers fill SeriesA and SeriesB, then call Calculate. Calculate seeds the bases from the
 * first entries and walks every later date of SeriesA. Update then extends the results one date at
 * a time from the bases left by earlier calls. Result and ResultB hold the outputs keyed by dates
 * of SeriesA. Clear empties the outputs and bases but keeps the inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.Data;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    public class BetaCorrelationBase : IBetaCorrelationBaseCalculator
    {
        private readonly SortedDictionary<DateTime, double> _seriesA;
        public SortedDictionary<DateTime, double> SeriesA
        {
            get { return _seriesA; }
        }

        private SortedDictionary<DateTime, double> _seriesB;
        public SortedDictionary<DateTime, double> SeriesB
        {
            get { return _seriesB; }
        }

        private readonly SortedDictionary<DateTime, double> _resultA;
        public SortedDictionary<DateTime, double> Result
        {
            get { return _resultA; }
        }
        private readonly SortedDictionary<DateTime, double> _resultB;
        public SortedDictionary<DateTime, double> ResultB
        {
            get { return _resultB; }
        }
        private double? _previousValueA;
        private double? _previousValueB;

        private DateTime? _lastDate;

        public BetaCorrelationBase()
        {
            _seriesA = new SortedDictionary<DateTime, double>();
            _seriesB = new SortedDictionary<DateTime, double>();
            _resultA = new SortedDictionary<DateTime, double>();
            _resultB = new SortedDictionary<DateTime, double>();
        }

        public void Clear()
        {
            _resultA.Clear();
            _resultB.Clear();
            _previousValueA = null;
            _previousValueB = null;
            _lastDate = null;
        }

        public void Calculate()
        {
            if (_seriesA == null || _seriesB == null)
            {
                return;
            }

            if (_seriesA.Count == 0 || _seriesB.Count == 0)
            {
                return;
            }

            int counter = 0;
            _previousValueA = _seriesA.Values.First();
            _previousValueB = _seriesB.Values.First();
            _lastDate = _seriesA.Keys.First();

            foreach (DateTime date in _seriesA.Keys)
            {
                // The first date only seeds the bases, so it gets no result entry.
                if (counter++ <= 0) continue;
                Calculate(date);
            }
        }

        /// <summary>
        /// Calculate must have run since the last Clear; otherwise the unset bases make the Value
        /// reads throw InvalidOperationException.
        /// </summary>
        public void Update(DateTime date)
        {
            Calculate(date);
        }

        private void Calculate(DateTime date)
        {
            double valueA;
            if (!_seriesA.TryGetValue(date, out valueA)) return;

            double valueB;
            // When SeriesB has no entry for this date, the base B value is reused, so ResultB is
            // 100 for that date.
            if (!_seriesB.TryGetValue(date, out valueB))
            {
                valueB = _previousValueB.Value;
            }

            // Example: a base A of 50 and a value of 55 give 110.
            _resultA[date] = valueA / _previousValueA.Value * 100;
            _resultB[date] = valueB / _previousValueB.Value * 100;

            if (!_lastDate.HasValue) return;
            // The bases move only once at least rateElder has passed since the last reset. The
            // reset date itself is still scored against the old base.
            if (date - _lastDate.Value < IndicatorsBaseParameters.rateElder) return;

            _lastDate = date;
            _previousValueA = valueA;
            _previousValueB = valueB;
        }
    }
}
