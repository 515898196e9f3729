/*
 * Divides a price bar by a reference value and maps the result back. Calculate gives each of
 * tick1's four prices to FormulaFactory.Divide together with Factor1, tick2's close and Factor2.
 * Revert(tick, factor2) undoes this through FormulaFactory.RevertDivide. Both factors come from
 * properties that must be set first.
 */
namespace JalvaDor
{
    public partial class FormulaDivision : IFormula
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
            get { return FormulaOperations.Division; }
        }

        public ITick Calculate(ITick bar)
        {
            return null;
        }

        /// <summary>
        /// Returns a new Tick carrying tick1's Date. tick2 is read only for its Close, which serves
        /// as the shared divisor input for all four prices.
        /// </summary>
        public ITick Calculate(ITick tick1, ITick tick2)
        {
            Tick returnTick = new Tick();
            returnTick.Date = tick1.Date;
            returnTick.Open = FormulaFactory.Divide
                                   (tick1.Open,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.High = FormulaFactory.Divide
                                   (tick1.High,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.Low = FormulaFactory.Divide
                                   (tick1.Low,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.Close = FormulaFactory.Divide
                                   (tick1.Close,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);


            return returnTick;
        }

        /// <summary>
        /// The parameter factor2 hides the field of the same name, so the second factor comes from
        /// the caller. Factor1 still comes from this instance, and the stored Factor2 is not read.
        /// </summary>
        public ITick Revert(ITick tick, double factor2)
        {
            Tick returnTick = new Tick();

            returnTick.Date = tick.Date;
            returnTick.Open = FormulaFactory.RevertDivide(tick.Open, Factor1, factor2);
            returnTick.High = FormulaFactory.RevertDivide(tick.High, Factor1, factor2);
            returnTick.Low = FormulaFactory.RevertDivide(tick.Low, Factor1, factor2);
            returnTick.Close = FormulaFactory.RevertDivide(tick.Close, Factor1, factor2);

            return returnTick;
        }

        public ITick Revert(ITick tick)
        {
            return null;
        }
    }
}
