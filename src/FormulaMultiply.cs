/*
 * Scales a price bar by a reference value and maps the result back. Calculate sends each of
 * tick1's open, high, low and close, with Factor1, tick2's close and Factor2, to
 * FormulaFactory.Multiply and collects the results in a new Tick dated like tick1. Revert(tick,
 * factor2) feeds each price, Factor1 and the caller's factor to FormulaFactory.RevertMultiply. The
 * two factors live in properties that both methods read, so they must be set beforehand.
 */
namespace JalvaDor
{
    public class FormulaMultiply : IFormula
    {
        private double factor1;
        private double factor2;

        public double Factor1
        {
            get { return this.factor1; }
            set { this.factor1 = value; }
        }

        public double Factor2
        {
            get { return this.factor2; }
            set { this.factor2 = value; }
        }

        public FormulaOperations Operation
        {
            get { return FormulaOperations.Multiplication; }
        }

        public ITick Calculate(ITick bar)
        {
            return null;
        }
        
        /// <summary>
        /// Only tick2.Close is taken from the second tick. Its other prices and its date play no
        /// part, so two bars with the same close give the same result.
        /// </summary>
        public ITick Calculate(ITick tick1, ITick tick2)
        {
            Tick returnTick = new Tick();
            returnTick.Date = tick1.Date;
            returnTick.Open = FormulaFactory.Multiply
                                   (tick1.Open,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.High = FormulaFactory.Multiply
                                   (tick1.High,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.Low = FormulaFactory.Multiply
                                   (tick1.Low,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.Close = FormulaFactory.Multiply
                                   (tick1.Close,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);


            return returnTick;
        }

        /// <summary>
        /// The factor2 argument shadows the field, so the stored Factor2 is ignored here. Reverting
        /// a result of Calculate therefore needs the caller to pass the matching second value.
        /// </summary>
        public ITick Revert(ITick tick, double factor2)
        {
            Tick returnTick = new Tick();
            returnTick.Date = tick.Date;
            returnTick.Open = FormulaFactory.RevertMultiply
                                   (tick.Open,
                                    this.Factor1,
                                    factor2);

            returnTick.High = FormulaFactory.RevertMultiply
                                   (tick.High,
                                    this.Factor1,
                                    factor2);

            returnTick.Low = FormulaFactory.RevertMultiply
                                   (tick.Low,
                                    this.Factor1,
                                    factor2);

            returnTick.Close = FormulaFactory.RevertMultiply
                                   (tick.Close,
                                    this.Factor1,
                                    factor2);

            return returnTick;
        }

        public ITick Revert(ITick tick)
        {
            return null;
        }
    }
}
