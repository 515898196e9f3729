/*
 * Builds a new price tick from two ticks: each of the first tick's open, high, low and close is
 * passed to FormulaFactory.Sum together with Factor1, the second tick's close and Factor2, and the
 * first tick's date is kept. Revert passes each field of one tick to FormulaFactory.RevertSum with
 * Factor1 and a caller-supplied second factor. Both factors should be set before either method is
 * called, since they are read on every call.
 */
namespace JalvaDor
{
    public class FormulaSum : IFormula
    {
        private double operand1;
        private double operand2;

        #region Public Properties

        public double Factor1
        {
            get { return this.operand1; }
            set { this.operand1 = value; }
        }

        public double Factor2
        {
            get { return this.operand2; }
            set { this.operand2 = value; }
        }

        public FormulaOperations Operation
        {
            get { return FormulaOperations.Sum; }
        }

        #endregion

        #region IFormula Members

        public ITick Calculate(ITick tick1)
        {
            return null;
        }

        /// <summary>
        /// Only tick2.Close is read, so one value from the second tick is combined with all four
        /// fields of the first.
        /// </summary>
        public ITick Calculate(ITick tick1, ITick tick2)
        {
            Tick tick = new Tick();
            tick.Date = tick1.Date;
            tick.Open = FormulaFactory.Sum(tick1.Open, this.Factor1, tick2.Close, this.Factor2);
            tick.High = FormulaFactory.Sum(tick1.High, this.Factor1, tick2.Close, this.Factor2);
            tick.Low = FormulaFactory.Sum(tick1.Low, this.Factor1, tick2.Close, this.Factor2);
            tick.Close = FormulaFactory.Sum(tick1.Close, this.Factor1, tick2.Close, this.Factor2);
            return tick;
        }

        /// <summary>
        /// The second factor comes from the argument rather than the Factor2 property, so the
        /// caller chooses which value the reversal uses.
        /// </summary>
        public ITick Revert(ITick tick, double factor2)
        {
            Tick tick1 = new Tick();
            tick1.Date = tick.Date;
            tick1.Open = FormulaFactory.RevertSum(tick.Open, this.Factor1, factor2);
            tick1.High = FormulaFactory.RevertSum(tick.High, this.Factor1, factor2);
            tick1.Low = FormulaFactory.RevertSum(tick.Low, this.Factor1, factor2);
            tick1.Close = FormulaFactory.RevertSum(tick.Close, this.Factor1, factor2);

            return tick1;
        }

        /// <summary>
        /// Both single-tick overloads return null, so only the two-argument forms yield a tick.
        /// </summary>
        public ITick Revert(ITick tick)
        {
            return null;
        }

        #endregion

    }
}
