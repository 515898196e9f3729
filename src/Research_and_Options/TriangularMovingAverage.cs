using JalvaDor.CalculatingAlgorithms.MovingAverages;
using JalvaDor.Framework;
using JalvaDor.Framework.Extensions;

namespace JalvaDor.Research_and_Options
{
    /// <summary>
    /// Defines a triangular moving average.
    /// </summary>
    public class TriangularMovingAverage : MovingAverageBase
    {
        #region Constructor

        /// <summary>
        /// TriangularMovingAverage constructor.
        /// </summary>
        /// <param name="periods">
        /// The periods.
        /// </param>
        /// <param name="shift">
        /// The shift value.
        /// </param>
        public TriangularMovingAverage(int periods = 1, double shift = 0)
            : base(periods, shift)
        {
            // Both periods are placeholders; OnCalculating sets the real window sizes from Periods
            // before any calculation runs.
            _mmsInput = new SimpleMovingAverage(1, 0);
            _mmsOutput = new SimpleMovingAverage(1, 0);
            _outputEnumerator = new ContinuousEnumerator<double>(_mmsOutput);
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Gets the label moving average type.
        /// </summary>
        public override string LabelMovingAverageType
        {
            get
            {
                return CultureResource.TRIANGULAR_MOVING_AVERAGE_LABEL;
            }
        }

        /// <summary>
        /// Gets the type of moving average.
        /// </summary>
        public override MovingAverageType Type
        {
            get
            {
                return MovingAverageType.Triangular;
            }
        }

        /// <summary>
        /// Gets the short description of the moving average.
        /// </summary>
        public override string ShortLabelDescription
        {
            get
            {
                return CultureResource.MOVING_AVERAGE_ABREV_TRIANGULAR;
            }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Calls method OnCalculating.
        /// </summary>
        protected override void OnCalculating()
        {
            base.OnCalculating();
            // The two windows split Periods between the inner and outer averages. For Periods = 7
            // the halves are ToInt32(3.5) and that value + 1, and for Periods = 8 they are 4 and
            // 4.
            var firstEdgeCountSize = (Periods / 2d).ToInt32();
            var secondEdgeCountSize = (Ex.IsEven(Periods) ? firstEdgeCountSize : firstEdgeCountSize + 1);

            _mmsInput.Periods = firstEdgeCountSize;
            _mmsOutput.Periods = secondEdgeCountSize;
            
            // The inner average must be calculated before the outer one, because the outer average
            // reads the inner one's values through the adapter.
            _mmsInput.Source = Source;
            _mmsInput.Calculate();
            
            _mmsOutput.Source = new DoubleAdapterList(_mmsInput);
            _mmsOutput.Calculate();
            // Rewinds the enumerator so CalculateFormula reads output values again from the first
            // one during a full recalculation.
            _outputEnumerator.Reset();
        }

        /// <summary>
        /// Calls method OnUpdating.
        /// </summary>
        protected override void OnUpdating()
        {
            base.OnUpdating();
            _mmsInput.Source = Source;
            // Updates flow in the same order as a full calculation, inner average first and then
            // outer.
            _mmsInput.Update();

            _mmsOutput.Source.SetSource(_mmsInput);
            _mmsOutput.Update();
        }

        /// <summary>
        /// Calculates "Triangular moving average" formula.
        /// </summary>
        /// <param name="indexSerie">
        /// An index of serie.
        /// </param>
        /// <returns>
        /// A calculated formula.
        /// </returns>
        protected override double CalculateFormula(int indexSerie)
        {
            // A NaN source point gives NaN without moving the enumerator. When no new value can be
            // inserted, the current output value is returned again; otherwise the enumerator
            // advances first.
            return (Source[indexSerie].Equals(double.NaN)) ? 
                double.NaN : 
                    (CanInsertNewValue) ? 
                        (_outputEnumerator.MoveNext()) ? _outputEnumerator.Current : _outputEnumerator.Current : 
                            _outputEnumerator.Current;
        }
        #endregion
    }
}
