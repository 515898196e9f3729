using System;
using System.Diagnostics;
using System.Linq;
using JalvaDor.Framework;
using JalvaDor.Framework.Extensions;
using JalvaDor.Research_and_Options;

namespace JalvaDor.CalculatingAlgorithms.MovingAverages
{
    /// <summary>
    /// Abstract class that implements basics for moving averages.
    /// <para>
    /// This class inherit from "CalculatingAlgorithmBase".
    /// </para>
    /// </summary>
    [DebuggerDisplay("Count = {Count}; Periods = {Periods}; Shift = {Shift}; Type = {GetType()} ")]
    public abstract class MovingAverageBase : CalculatingAlgorithmBase
    {
        #region Attributes

        /// <summary>
        /// Defines value "Shift".
        /// </summary>
        private double _shift;

        /// <summary>
        /// Defines field to move average.
        /// </summary>
        internal SimpleMovingAverage _mmsInput;

        /// <summary>
        /// Defines field to move average.
        /// </summary>
        internal SimpleMovingAverage _mmsOutput;

        /// <summary>
        /// Defines list of double numbers.
        /// </summary>
        internal ContinuousEnumerator<double> _outputEnumerator;

        /// <summary>
        /// Defines a simple moving average value.
        /// </summary>
        internal double _simpleMovingAverageValue ;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of average of moving.
        /// </summary>
        public abstract MovingAverageType Type { get; }

        /// <summary>
        /// Gets the value of the label from description.
        /// </summary>
        public abstract string LabelMovingAverageType { get; }

        /// <summary>
        /// Gets the short description of command.
        /// </summary>
        /// <value>
        /// The short description of command.
        /// </value>
        public abstract string ShortLabelDescription { get; }
        
        /// <summary>
        /// Gets small property of "Periods".
        /// </summary>
        protected int SizeDifference
        {
            // With Periods = 5 the first four source points cannot fill a window, so internal
            // indexes lag source indexes by 4.
            get { return Periods - 1; }
        }

        /// <summary>
        /// Gets it is possible to insert new value.
        /// </summary>
        protected bool CanInsertNewValue
        {
            // True while the source holds more complete windows than the values stored so far;
            // with 10 source points, Periods = 5 and Count = 6 there is none left to insert.
            get { return Source.Count - SizeDifference - Count > 0; }
        }

        /// <summary>
        /// Gets or sets the value of Shift.
        /// </summary>
        public double Shift
        {
            get { return _shift; }
            set
            {
                // Setting the current value again skips Reset, so repeating an assignment does not
                // throw away computed points.
                if (_shift == value) return;
                _shift = value;
                Reset();
            }
        }

        /// <summary>
        /// Gets or sets the value of periods.
        /// </summary>
        public int Periods
        {
            get { return _periods; }
            set
            {
                if (_periods == value) return;
                _periods = value;
                Reset();
            }
        }

        /// <summary>
        /// Gets text label from description.
        /// </summary>
        public string Label
        {
            get
            {
                // Periods = 10 gives the type label then "10"; Shift = 2 appends "+2", and Shift =
                // -2 appends "-2" because the number carries its own sign.
                return LabelMovingAverageType + Periods + (Shift == 0 ? string.Empty : (Shift >= 0 ? "+" : string.Empty) + Shift);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// MovingAvergeCommand constructor.
        /// </summary>
        /// <param name="periods">
        /// Moving average periodos.
        /// </param>
        /// <param name="shift">
        /// Moving average shift.
        /// </param>
        public MovingAverageBase(int periods, double shift = 0)
        {
            // Both setters call Reset, so construction resets twice; Shift is assigned before
            // Periods.
            Shift = shift;
            Periods = periods;
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Calculates the moving average formula.
        /// </summary>
        /// <param name="indexSerie">
        /// An index of serie.
        /// </param>
        /// <returns>
        /// A calculated formula.
        /// </returns>
        protected abstract double CalculateFormula(int indexSerie);

        /// <summary>
        /// Gets Internal Index from moving average.
        /// </summary>
        /// <param name="sourceIndex">
        /// A source index.
        /// </param>
        /// <returns>
        /// An Internal Index.
        /// </returns>
        public override int GetInternalIndex(int sourceIndex)
        {
            // Source index 4 with Periods = 5 maps to internal index 0; earlier source indexes
            // give negative results.
            return sourceIndex - (Periods - 1);
        }
        
        /// <summary>
        /// Calls method OnCalculating.
        /// </summary>
        protected virtual void OnCalculating()
        {
        }

        /// <summary>
        /// Calls method OnCalculated.
        /// </summary>
        protected virtual void OnCalculated()
        {
        }

        /// <summary>
        /// Calls method OnUpdating.
        /// </summary>
        protected virtual void OnUpdating()
        {
        }

        /// <summary>
        /// Calls method OnUpdated.
        /// </summary>
        protected virtual void OnUpdated()
        {
        }

        /// <summary>
        /// Implements calculation of points.
        /// </summary>
        protected override void ProcessCalculation(short points)
        {
            OnCalculating();
            // The whole source is recalculated, and the hooks run before and after so subclasses
            // can prepare helper series first.
            Calculate(0, Source.Count - 1, points);
            OnCalculated();
        }

        /// <summary>
        /// Implements calculation of updates.
        /// </summary>
        /// <param name="sourceIndex">
        /// A source index.
        /// </param>
        protected override void ProcessUpdating(int sourceIndex)
        {
            OnUpdating();
            var index = GetInternalIndex(sourceIndex);
            // A new point that still lacks a full window of history produces no output value.
            if (index < 0)
            {
                return;
            }

            // The formula takes the source index, while the insert takes the internal index.
            var value = CalculateFormula(sourceIndex);
            Insert(index, value);
            OnUpdated();
        }

        /// <summary>
        /// Adjusts a initial index.
        /// </summary>
        /// <param name="initialIndex">
        /// An initial index.
        /// </param>
        /// <returns>
        /// An initial index.
        /// </returns>
        private int AdjustInitialIndex(int initialIndex)
        {
            // Moves the start forward to the first index with a complete window. With Periods = 5,
            // a start of 2 becomes 4, and a start of 6 stays 6.
            var difference = initialIndex - (Periods - 1);

            return (difference < 0) ? initialIndex - difference : initialIndex;
        }

        /// <summary>
        /// Calculates a value.
        /// </summary>
        /// <param name="initialIndexRange">
        /// An initial index of range.
        /// </param>
        /// <param name="finalIndexRange">
        /// An final index of range.
        /// </param>
        /// <param name="points">
        /// A total points.
        /// </param>
        private void Calculate(int initialIndexRange, int finalIndexRange, short points = short.MaxValue)
        {
            {
                var startIndex = AdjustInitialIndex(initialIndexRange);
                for (var i = startIndex; i <= finalIndexRange; i++)
                {
                    // Stops once points values are stored; the default short.MaxValue caps a
                    // calculation at 32767 values.
                    if (Count == points) return;
                    var result = CalculateFormula(i);
                    // The source index is shifted by Periods - 1 so the first full window lands at
                    // internal index 0.
                    Insert(i - SizeDifference, result);
                }
            }
        }

        #endregion
    }
}
