/*
 * Expresses a price bar relative to a reference value and maps it back. Calculate passes each of
 * tick1's four prices, with Factor1, tick2's close and Factor2, to FormulaFactory.Percent, and
 * keeps tick1's Date on the new Tick. Revert(tick, factor2) sends each price with Factor1 and the
 * supplied factor to FormulaFactory.RevertPercent.
 */
namespace JalvaDor
{
    public class FormulaPercentual : IFormula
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
            get { return FormulaOperations.Percent; }
        }

        public ITick Calculate(ITick bar)
        {
            return null;
        }
        
        /// <summary>
        /// All four outputs share the same reference value, tick2.Close, so the relations between
        /// open, high, low and close depend only on how Percent treats each price.
        /// </summary>
        public ITick Calculate(ITick tick1, ITick tick2)
        {
            Tick returnTick = new Tick();
            returnTick.Date = tick1.Date;
            
            returnTick.Open = FormulaFactory.Percent
                                   (tick1.Open,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.High = FormulaFactory.Percent
                                   (tick1.High,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.Low = FormulaFactory.Percent
                                   (tick1.Low,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);

            returnTick.Close = FormulaFactory.Percent
                                   (tick1.Close,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2);


            return returnTick;
        }

        /// <summary>
        /// The supplied factor2 takes the place of the Factor2 property, which stays unread.
        /// Factor1 is still read from this instance, so it must match the value used in Calculate.
        /// </summary>
        public ITick Revert(ITick tick, double factor2)
        {
            Tick returnTick = new Tick();
            returnTick.Date = tick.Date;

            returnTick.Open = FormulaFactory.RevertPercent(tick.Open, this.Factor1, factor2);
            returnTick.High = FormulaFactory.RevertPercent(tick.High, this.Factor1, factor2);
            returnTick.Low = FormulaFactory.RevertPercent(tick.Low, this.Factor1, factor2);
            returnTick.Close = FormulaFactory.RevertPercent(tick.Close, this.Factor1, factor2);

            return returnTick;
        }

        public ITick Revert(ITick tick)
        {
            return null;
        }
    }
}
