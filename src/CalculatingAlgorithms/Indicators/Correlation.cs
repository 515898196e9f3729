using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using JalvaDor.Commands;
using JalvaDor.Framework.Extensions;
using JalvaDor.Extensions;

namespace JalvaDor.CalculatingAlgorithms.Indicators
{
    /// <summary>
    /// Correlation calculator. Provides math and logic of Correlation calculating. <seealso cref="IBaseCalculator" />.
    /// </summary>
    public class Correlation : IBetaCorrelationCalculator
    {
        /// <summary>
        /// The periods between x, and y.
        /// </summary>
        public int Periods { 
            get 
            { 
                return _periods; 
            }
            set 
            {
                // The calculators are rebuilt only when the period changes. Any data already added
                // to them is discarded.
                if (_periods != value)
                {
                    _periods = value;
                    _cov = new Covariance(_periods);
                    _varianceX = new Variance(_periods);
                    _varianceY = new Variance(_periods);
                }
            }
        }

        /// <summary>
        /// First series.
        /// </summary>
        public Series MainSeries { get; set; }

        /// <summary>
        /// Second series.
        /// </summary>
        public Series SecondSeries { get; set; }

        /// <summary>
        /// Container for storing the calculated data of correlation.
        /// </summary>
        public SortedDictionary<DateTime, double> Result
        {
            get { return _result; }
        }

        /// <summary>
        /// Indicates whether correlation is completely calculated.
        /// </summary>
        public bool IsCalculated
        {
            get
            {
                // Calculation counts as complete when the first variance and the covariance hold
                // the same number of values, and there is at least one.
                return _varianceX.Result.Count == _cov.Result.Count && _cov.Result.Count > 0;
            }
        }

        /// <summary>
        /// Update event handler. Raised after each newly calculated correlation value.
        /// </summary>
        public event EventHandler OnUpdate;

        /// <summary>
        /// Initializes a new instance of the <see cref="Correlation"/> class.
        /// </summary>
        public Correlation()
        {
            _result = new SortedDictionary<DateTime, double>();
            _cov = new Covariance();
            _varianceX = new Variance();
            _varianceY = new Variance();
            // -1 differs from the field's initial 0, so this assignment always rebuilds the
            // calculators with -1.
            Periods = -1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Correlation"/> class.
        /// </summary>
        /// <param name="periods">The periods.</param>
        public Correlation(int periods)
        {
            _result = new SortedDictionary<DateTime, double>();
            _cov = new Covariance();
            _varianceX = new Variance();
            _varianceY = new Variance();
            // If periods equals the current field value of 0, the setter does nothing, so the
            // calculators created above are kept.
            Periods = periods;
        }

        /// <summary>
        /// Clears correlation result and all dependant objects.
        /// </summary>
        public void Clear()
        {
            _result.Clear();
            _cov.Clear();
            _varianceX.Clear();
            _varianceY.Clear();
        }

        /// <summary>
        /// Calculates correlation for all of data in SortedDictionaries.
        /// </summary>
        public void Calculate()
        {
            var keysCount = MainSeries.RecordCount;

            for (int k = 0; k < keysCount; k++)
            {
                // All bar values must be loaded into the calculators before they compute, and
                // correlation is computed only after all three have finished.
                AddValues(MainSeries.GetTimeStamp(k));
            }

            _cov.Clear();
            _cov.Calculate();

            _varianceX.Clear();
            _varianceX.Calculate();

            _varianceY.Clear();
            _varianceY.Calculate();

            // Only dates that have a covariance result are visited.
            foreach (var t in _cov.Result.Keys)
            {
                Calculate(t);
            }
        }

        /// <summary>
        /// Updates correlation with new bar parameter.
        /// </summary>
        /// <param name="date">
        /// DateTime of bar parameter.
        /// </param>
        public void Update(DateTime date)
        {           
            // Values are added first, then each calculator is updated, and correlation is computed
            // last, because it reads their results for this date.
            AddValues(date);
            _cov.Update(date);
            _varianceX.Update(date);
            _varianceY.Update(date);
            Calculate(date);
        }     

        /// <summary>
        /// Calculates correlation for concrete date bar parameter in SortedDictionaries.
        /// </summary>
        /// <param name="date">
        /// DateTime of bar parameter.
        /// </param>
        private void Calculate(DateTime date)
        {
            double cov;
            double varianceX;
            double varianceY;
            // A value is produced only when all three calculators have a result for this date. A
            // date missing from any of them is skipped silently.
            if (_cov.Result.TryGetValue(date, out cov))
            if (_varianceX.Result.TryGetValue(date, out varianceX)) 
            if (_varianceY.Result.TryGetValue(date, out varianceY))
            {
                var y = Math.Sqrt(varianceX) * Math.Sqrt(varianceY);
                // When either variance is zero, no value is stored and no event is raised, so that
                // date has no entry in Result.
                if (!y.Equals(0))
                {
                    // The result is cov divided by the product of the two standard deviations. For
                    // example, cov 2, varianceX 4 and varianceY 1 give 2 / (2 * 1) = 1.
                    Result[date] = cov/y;
                    if (OnUpdate != null)
                    {
                        // The sender passed to listeners is the boxed date, not this instance.
                        OnUpdate(date, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Updates internal correlation result with the new data.
        /// </summary>
        /// <param name="date">
        /// DateTime of bar parameter.
        /// </param>
        private void AddValues(DateTime date)
        {
            double x;
            double y;
            x = MainSeries.GetValueByTimeStamp(date, false);
            y = SecondSeries.GetValueByTimeStamp(date, false);
            if (x.HasValue())
            {
                _cov.SeriesA[date] = x;
                _varianceX.SeriesA[date] = x;
                _varianceX.SeriesB[date] = x;
                _varianceY.SeriesA[date] = x;

                // A value from the second series is stored only when the main series also has a
                // value for that date.
                if (y.HasValue())
                {
                    _cov.SeriesB[date] = y;
                    _varianceY.SeriesB[date] = y;
                }
            }
        }

        private int _periods;
        private SortedDictionary<DateTime, double> _result;
        private Covariance _cov;
        private Variance _varianceX;
        private Variance _varianceY; 
    }
}
