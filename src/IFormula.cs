/*
 * Declares a formula with two settable factors and a read-only operation that calculates ticks
 * from one or two inputs and reverts them.
 */
namespace JalvaDor
{
    public interface IFormula
    {
        double Factor1 { get; set; }

        double Factor2 { get; set; }

        /// <summary>
        /// Operation
        /// </summary>
        FormulaOperations Operation { get; }

        ITick Calculate(ITick bar);
        ITick Calculate(ITick tick1, ITick tick2);
        ITick Revert(ITick tick);
        ITick Revert(ITick tick, double value);
    }
}
