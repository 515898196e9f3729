namespace JalvaDor
{
    /// <summary>
    /// How often deflation formulas are updated: on every tick or once per minute.
    /// </summary>
    public enum FormulaDeflationUpdateOptions
    {
        /// <summary>
        /// Tick
        /// </summary>
        Tick,

        /// <summary>
        /// Minute
        /// </summary>
        Minute
    }
}
