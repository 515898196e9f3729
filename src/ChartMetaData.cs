/*
 * Names two chart metadata keys: the start date and the last applied formula.
 */
namespace JalvaDor
{
    public enum ChartMetadata
    {
        StartDate,
        LastAppliedFormula
    }
}
