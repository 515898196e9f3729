/*
 * Builds a deflated copy of a price bar and maps it back again. Calculate pairs each of tick1's
 * open, high, low and close with tick2's close and the two stored factors, and passes them to
 * FormulaFactory.Deflate along with a history flag. Revert hands each price to
 * FormulaFactory.RevertDeflation. Factor1 and Factor2 must be set through their properties before
 * either call, because both methods read them. Operation reports Deflation.
 */
using JalvaDor.Extensions;

namespace JalvaDor
{
    public class FormulaDeflation : IFormula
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
            get { return FormulaOperations.Deflation; }
        }

        public ITick Calculate(ITick bar)
        {
            return null;
        }
        
        public ITick Calculate(ITick tick1, ITick tick2)
        {
            Tick returnTick = new Tick();

            // Back is true only when tick1 is an ISeriesBar whose DataType is History. A plain
            // ITick, or a series bar of any other data type, leaves it false.
            bool Back = false;

            if (tick1 as ISeriesBar != null)
            {
                if ((tick1 as ISeriesBar).DataType == SeriesDataType.History)
                    Back = true;
            }

            // A new Tick is built and only tick1's Date and the four prices are assigned, so
            // neither input tick is modified. A null tick1 or tick2 throws on member access here
            // or below.
            returnTick.Date = tick1.Date;
            // The same four arguments are repeated for High, Low and Close. tick2 contributes only
            // its Close, so every price of tick1 is deflated against one single reference value.
            returnTick.Open = FormulaFactory.Deflate
                                   (tick1.Open,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2,Back);

            returnTick.High = FormulaFactory.Deflate
                                   (tick1.High,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2,Back);

            returnTick.Low = FormulaFactory.Deflate
                                   (tick1.Low,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2,Back);

            returnTick.Close = FormulaFactory.Deflate
                                   (tick1.Close,
                                    this.Factor1,
                                    tick2.Close,
                                    this.Factor2, Back);


            return returnTick;
        }

        /// <summary>
        /// Unlike the one-argument overload, the caller's value2 replaces Factor1 as the reverting
        /// factor, and Factor2 is not read at all.
        /// </summary>
        public ITick Revert(ITick tick, double value2)
        {
            Tick returnTick = new Tick();

            returnTick.Date = tick.Date;
            returnTick.Open = FormulaFactory.RevertDeflation(tick.Open, value2);
            returnTick.High = FormulaFactory.RevertDeflation(tick.High, value2);
            returnTick.Low = FormulaFactory.RevertDeflation(tick.Low, value2);
            returnTick.Close = FormulaFactory.RevertDeflation(tick.Close, value2);

            return returnTick;
        }

        /// <summary>
        /// Each price is reverted with the stored Factor1 alone, so that property must still hold
        /// the value used when the tick was built.
        /// </summary>
        public ITick Revert(ITick tick)
        {
            Tick returnTick = new Tick();

            returnTick.Date = tick.Date;
            returnTick.Open = FormulaFactory.RevertDeflation(tick.Open, this.Factor1);
            returnTick.High = FormulaFactory.RevertDeflation(tick.High, this.Factor1);
            returnTick.Low = FormulaFactory.RevertDeflation(tick.Low, this.Factor1);
            returnTick.Close = FormulaFactory.RevertDeflation(tick.Close, this.Factor1);

            return returnTick;
        }
    }
}
