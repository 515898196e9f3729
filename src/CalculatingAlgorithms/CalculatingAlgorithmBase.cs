using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Extensions;
using JalvaDor.Framework.Extensions;

namespace JalvaDor.CalculatingAlgorithms
{
    /// <summary>
    /// A basic class for calculating algorithms.
    /// </summary>
    [DebuggerDisplay("Count = {Count}; Type = {GetType()} ")]
    public partial class CalculatingAlgorithmBase
        : IList<double>, IDisposable
    {
        /// <summary>
        /// Key of the main result series.
        /// </summary>
        public const short MainResultKey = 9999;

        private List<CalculatingAlgorithmBase> _dependentsCalculationAlgorythms;
        private bool isDisposed;
        private int _lastSourceCount;
        private int _internalDelay;

        internal BollingerBands _bollingerBands;
        internal DoubleAdapterList _lowSeries;
        internal TrueRange _trueRange;
        internal MovingAverageBase _movingAverage;
        internal DoubleAdapterList _lowValues;
        internal IList<double> _listMomentum;
        internal IList<double> _listMomentumAbsolute;
        internal MovingAverageBase _secondMovingAverage;
        internal List<double> _tsiList;
        internal DoubleAdapterList _volume;
        internal MovingAverageType _method;
        internal GeneralizedDEMA firstGD;
        internal GeneralizedDEMA secondGD;
        internal GeneralizedDEMA thirdGD;
        internal DoubleAdapterList inputSeriesAdapter;
        internal DoubleAdapterList secondarySeriesAdapter;
        internal PercentageOrAbsolute _percentOrAbsolute;
        internal List<double> _firstAVG;
        internal int _thirdPeriod;
        internal int _secondPeriod;
        internal DoubleAdapterList _highSeries;
        internal DoubleAdapterList _highValues;
        internal int _periods;
        internal MovingAverageType _movingAverageType;
        internal double _multiplier;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CalculatingAlgorithmBase()
        {
            // int.MinValue marks that no pass has recorded a source count yet. It is restored by
            // Reset.
            _lastSourceCount = int.MinValue;
            _dependentsCalculationAlgorythms = new List<CalculatingAlgorithmBase>();
            Source = new DoubleAdapterList();
            Status = CalculationStatus.Reseted;
            Results = new Dictionary<short, IList<double>>();
            Results.Add(MainResultKey, new List<double>());
        }

        /// <summary>
        /// Occurs when a value of the main result is inserted or updated.
        /// </summary>
        public event EventHandlerUpdateItem ValueUpdated;

        /// <summary>
        /// Gets the difference between the source count and the result count.
        /// </summary>
        public int InternalDelay
        {
            get { return _internalDelay; }
        }

        /// <summary>
        /// Gets the main result series.
        /// </summary>
        public IList<double> MainResult
        {
            get { return Results[MainResultKey]; }
        }

        /// <summary>
        /// Gets whether the calculation is finished and has values.
        /// </summary>
        public bool IsCalculated
        {
            // Both conditions are required. A finalized but empty result still counts as not
            // calculated, so Update falls back to Calculate.
            get { return Status == CalculationStatus.Finalized && Count > 0; }
        }

        /// <summary>
        /// Gets or sets the source series.
        /// </summary>
        public DoubleAdapterList Source { get; set; }

        /// <summary>
        /// Gets or sets a value of the main result.
        /// </summary>
        /// <param name="index">Index of the value.</param>
        public double this[int index]
        {
            get
            {
                // Reads past the end are clamped to the last value, so a request for index 7 with
                // 5 values returns index 4.
                if (index >= MainResult.Count)
                {
                    index = MainResult.Count - 1;
                }

                // This catches negative indexes and an empty result, where the clamp above gives
                // -1. Both read as 0.
                if (index < 0)
                {
                    return 0d;
                }

                return MainResult[index];
            }
            set
            {
                MainResult[index] = value;
            }
        }

        /// <summary>
        /// Gets count of the main result values.
        /// </summary>
        public int Count
        {
            get { return MainResult.Count; }
        }

        /// <summary>
        /// Gets whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the calculation status.
        /// </summary>
        public CalculationStatus Status { get; private set; }

        /// <summary>
        /// Gets or sets the result series by key.
        /// </summary>
        public Dictionary<short, IList<double>> Results { get; set; }

        /// <summary>
        /// Gets the dependent calculating algorithms.
        /// </summary>
        public IList<CalculatingAlgorithmBase> DependentsCalculationAlgorythms
        {
            get { return _dependentsCalculationAlgorythms; }
        }

        /// <summary>
        /// Converts an internal index to a source index.
        /// </summary>
        /// <param name="index">Internal index.</param>
        /// <returns>Source index.</returns>
        public virtual int GetSourceRelativeIndex(int index)
        {
            return _internalDelay + index;
        }

        /// <summary>
        /// Converts a source index to an internal index.
        /// </summary>
        /// <param name="sourceIndex">Source index.</param>
        /// <returns>Internal index.</returns>
        public virtual int GetInternalIndex(int sourceIndex)
        {
            return sourceIndex - _internalDelay;
        }

        /// <summary>
        /// Sets the source series.
        /// </summary>
        /// <param name="source">Source.</param>
        public void SetSource(IList<double> source)
        {
            // When there is no adapter yet, a new one wraps the source. Otherwise the existing
            // adapter is retargeted, so holders of Source keep the same instance.
            if (Source == null)
            {
                Source = new DoubleAdapterList(source);
                return;
            }

            Source.SetSource(source);
        }

        /// <summary>
        /// Sets the source series.
        /// </summary>
        /// <param name="source">Source.</param>
        public void SetSource(ISeriesDataAccess source)
        {
            if (Source == null)
            {
                Source = new DoubleAdapterList(source);
                return;
            }

            Source.SetSource(source);
        }

        /// <summary>
        /// Resets the state of the algorithm and of its dependents.
        /// </summary>
        public void Reset()
        {
            Status = CalculationStatus.Reseted;
            _lastSourceCount = int.MinValue;
            _internalDelay = 0;
            // Dependents are reset together with this algorithm, so a later Update recalculates
            // them as well.
            for (var i = 0; i < _dependentsCalculationAlgorythms.Count; i++)
            {
                _dependentsCalculationAlgorythms[i].Reset();
            }
        }

        /// <summary>
        /// Gets index of the value in the main result.
        /// </summary>
        /// <param name="item">Value.</param>
        /// <returns>Index of the value.</returns>
        public int IndexOf(double item)
        {
            return MainResult.IndexOf(item);
        }

        /// <summary>
        /// Clears all results and the results of the dependents.
        /// </summary>
        public virtual void Clear()
        {
            foreach (var pair in Results)
            {
                pair.Value.Clear();
            }

            // Dependents are cleared recursively, as they are also recalculated recursively in
            // OnPreviousCalculate.
            for (var i = 0; i < _dependentsCalculationAlgorythms.Count; i++)
            {
                _dependentsCalculationAlgorythms[i].Clear();
            }
        }

        /// <summary>
        /// Determines whether the main result contains the value.
        /// </summary>
        /// <param name="item">Value.</param>
        /// <returns>True if the value is found.</returns>
        public bool Contains(double item)
        {
            return MainResult.Contains(item);
        }

        /// <summary>
        /// Gets an enumerator of the main result.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator<double> GetEnumerator()
        {
            // Enumeration goes through Ex.GetContinuousEnumerator over the main result only. Other
            // result keys are not enumerated.
            return Ex.GetContinuousEnumerator<double>(MainResult);
        }

        /// <summary>
        /// Copies the main result to an array.
        /// </summary>
        /// <param name="array">Target array.</param>
        /// <param name="arrayIndex">Start index in the array.</param>
        public void CopyTo(double[] array, int arrayIndex)
        {
            MainResult.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removing is not supported.
        /// </summary>
        /// <param name="item">Value.</param>
        /// <returns>Always false.</returns>
        public bool Remove(double item)
        {
            return false;
        }

        /// <summary>
        /// Sets the value at the index, or adds it when the index is past the end.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">Value.</param>
        public void Insert(int index, double item)
        {
            // Any index at or past the end appends, whatever its size. The inserted event then
            // reports the new last index and NaN as the previous value.
            if (index >= Count)
            {
                Add(item);
                OnInserted(item);
                return;
            }

            // The old value is read through the clamping indexer before it is overwritten, so
            // listeners get both values.
            var previousValue = this[index];
            this[index] = item;
            OnUpdated(index, previousValue, item);
        }

        /// <summary>
        /// Removing is not supported.
        /// </summary>
        /// <param name="index">Index.</param>
        public void RemoveAt(int index)
        {
        }

        /// <summary>
        /// Adds a value to the result with the key.
        /// </summary>
        /// <param name="key">Result key.</param>
        /// <param name="item">Value.</param>
        public void Add(short key, double item)
        {
            Results[key].Add(item);
        }

        /// <summary>
        /// Adds a value to the main result.
        /// </summary>
        /// <param name="item">Value.</param>
        public void Add(double item)
        {
            MainResult.Add(item);
        }

        /// <summary>
        /// Updates the results for the new source values.
        /// </summary>
        public void Update()
        {
            if (!IsValid())
            {
                return;
            }

            try
            {
                try
                {
                    // A full recalculation runs when there is no finished result yet or when the
                    // source has shrunk since the last pass, because step-by-step updating can
                    // only move forward.
                    if (!IsCalculated || _lastSourceCount > Source.Count)
                    {
                        Calculate();
                    }
                    else
                    {
                        Status = CalculationStatus.Updating;
                        // An equal source count means the last bar changed in place, so only the
                        // final source index is reprocessed.
                        if (_lastSourceCount == Source.Count)
                        {
                            OnPreviousUpdate(Source.Count - 1);
                            ProcessUpdating(Source.Count - 1);
                        }
                        else
                        {
                            // Dependents are brought up to date first, so ProcessUpdating can read
                            // their fresh values. The loop then covers every bar added since the
                            // last pass. For example, a last count of 98 and a source of 100
                            // process indexes 98 and 99.
                            OnPreviousUpdate(_lastSourceCount);
                            for (var i = _lastSourceCount; i <= Source.Count - 1; i++)
                            {
                                ProcessUpdating(i);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error is logged and not rethrown. The finally block below still runs, so
                    // the Error status stays only when no result values exist.
                    Status = CalculationStatus.Error;
                    Logger.WriteEntry(ex, null);
                }
            }
            finally
            {
                // A non-empty result always ends as Finalized, even after an exception, and
                // records the source count that the next Update compares against. An empty result
                // resets the algorithm and its dependents. The internal delay is not recomputed
                // here; it keeps the value set by the last Calculate.
                if (Count > 0)
                {
                    Status = CalculationStatus.Finalized;
                    _lastSourceCount = Source.Count;
                }
                else
                {
                    Reset();
                }
            }
        }

        /// <summary>
        /// Calculates the results.
        /// </summary>
        /// <param name="points">Count of the processing points.</param>
        public void Calculate(short points = short.MaxValue)
        {
            if (!IsValid())
            {
                return;
            }

            try
            {
                try
                {
                    Status = CalculationStatus.Calculating;
                    // Clearing comes before the dependents are recalculated, because Clear also
                    // empties the dependents' results.
                    Clear();
                    // Dependents are calculated before this algorithm so that ProcessCalculation
                    // sees their complete results.
                    OnPreviousCalculate();
                    ProcessCalculation(points);
                }
                catch (Exception ex)
                {
                    Status = CalculationStatus.Error;
                    Logger.WriteEntry(ex, null);
                }
            }
            finally
            {
                // Only a non-empty result fixes the internal delay and the last source count.
                // Otherwise Reset sets the delay back to 0 and the last count back to its
                // sentinel.
                if (Count > 0)
                {
                    Status = CalculationStatus.Finalized;
                    _lastSourceCount = Source.Count;
                    SetInternDelay();
                }
                else
                {
                    Reset();
                }
            }
        }

        /// <summary>
        /// Gets the main result value by the source index.
        /// </summary>
        /// <param name="sourceIndex">Source index.</param>
        /// <returns>Value.</returns>
        public double GetValueBySourceIndex(int sourceIndex)
        {
            // The index is shifted by the internal delay. Source indexes inside the delay become
            // negative and read as 0 through the indexer.
            return this[sourceIndex - InternalDelay];
        }

        /// <summary>
        /// Calculates the dependents before the calculation.
        /// </summary>
        public virtual void OnPreviousCalculate()
        {
            for (var i = 0; i < _dependentsCalculationAlgorythms.Count; i++)
            {
                _dependentsCalculationAlgorythms[i].Calculate();
            }
        }

        /// <summary>
        /// Updates the dependents before the updating.
        /// </summary>
        /// <param name="sourceIndex">Source index.</param>
        public virtual void OnPreviousUpdate(int sourceIndex)
        {
            for (var i = 0; i < _dependentsCalculationAlgorythms.Count; i++)
            {
                _dependentsCalculationAlgorythms[i].Update();
            }
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing runs OnDispose only once. Later calls do nothing.
            if (isDisposed)
            {
                return;
            }

            OnDispose();
            isDisposed = true;
        }

        /// <summary>
        /// Adds an empty result series with the key.
        /// </summary>
        /// <param name="key">Result key.</param>
        protected void AddResultKey(short key)
        {
            Results.AddOrUpdate<short, IList<double>>(key, new List<double>());
        }

        /// <summary>
        /// Gets whether the algorithm can be calculated.
        /// </summary>
        /// <returns>True if valid.</returns>
        protected virtual bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Raises the value updated event for an inserted value.
        /// </summary>
        /// <param name="value">Inserted value.</param>
        protected virtual void OnInserted(double value)
        {
            if (ValueUpdated == null)
            {
                return;
            }

            // Count is read after the value was added, so Count - 1 is the index of the inserted
            // value.
            var args = new UpdateItemEventArgs(ChangeType.Inserted, Count - 1, value, double.NaN);
            ValueUpdated(args);
        }

        /// <summary>
        /// Raises the value updated event for an updated value.
        /// </summary>
        /// <param name="index">Index of the value.</param>
        /// <param name="previousValue">Previous value.</param>
        /// <param name="newValue">New value.</param>
        protected virtual void OnUpdated(int index, double previousValue, double newValue)
        {
            if (ValueUpdated == null)
            {
                return;
            }

            var args = new UpdateItemEventArgs(ChangeType.Updated, index, newValue, previousValue);
            ValueUpdated(args);
        }

        /// <summary>
        /// Processes the calculation.
        /// </summary>
        /// <param name="points">Count of the processing points.</param>
        protected virtual void ProcessCalculation(short points)
        {
        }

        /// <summary>
        /// Processes the updating.
        /// </summary>
        /// <param name="sourceIndex">Source index.</param>
        protected virtual void ProcessUpdating(int sourceIndex)
        {
        }

        /// <summary>
        /// Adds a dependent calculating algorithm.
        /// </summary>
        /// <param name="dependent">Dependent algorithm.</param>
        protected void AddDependent(CalculatingAlgorithmBase dependent)
        {
            _dependentsCalculationAlgorythms.Add(dependent);
        }

        /// <summary>
        /// Releases the source, the results, the subscribers and the dependents.
        /// </summary>
        protected virtual void OnDispose()
        {
            // After this, Results is null, and members that read MainResult cannot be used.
            Source.Dispose();

            if (Results != null)
            {
                foreach (var pair in Results)
                {
                    pair.Value.Clear();
                }

                Results.Clear();
                Results = null;
            }

            if (ValueUpdated != null)
            {
                // Each handler is removed separately, so no subscriber stays referenced by this
                // instance.
                var handlers = ValueUpdated.GetInvocationList();
                for (var i = 0; i < handlers.Length; i++)
                {
                    ValueUpdated -= (EventHandlerUpdateItem)handlers[i];
                }
            }

            if (_dependentsCalculationAlgorythms != null)
            {
                // Dependents are owned by this algorithm and are disposed together with it.
                foreach (var dependent in _dependentsCalculationAlgorythms)
                {
                    dependent.Dispose();
                }
            }
        }

        private void SetInternDelay()
        {
            // The delay is the number of leading source bars that have no result value. For
            // example, 100 source bars and 86 results give a delay of 14, so source index 20 maps
            // to internal index 6.
            _internalDelay = Source.Count - Count;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Ex.GetContinuousEnumerator<double>(MainResult);
        }
    }
}
