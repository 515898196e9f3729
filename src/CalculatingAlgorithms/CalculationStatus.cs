namespace JalvaDor.CalculatingAlgorithms {
    /// <summary>
    /// Status stages of a calculation.
    /// </summary>
    public enum CalculationStatus {
        /// <summary>
        /// <para>State initialization and reset.</para>
        /// <para>At this stage the calculator will have a list of data (values per date).</para>
        /// </summary>
        Reseted,
        /// <summary>
        /// <para>State through which passes all the calculator to compute with each
        /// application of update of StockChartX.</para>
        /// <para>At this stage the calculator does not have to return values.</para>
        /// </summary>
        Updating,
        /// <summary>
        /// <para>State where all necessary calculations obliges each calculator.</para>
        /// <para>At this stage the calculator already has to have the lists of data processed.</para>
        /// </summary>
        Calculating = 3,
        /// <summary>
        /// <para>Status where the calculations were completed and consequently the data.</para>
        /// <para>At this stage the calculator it not have to calculate anything except
        /// in extraordinary circumstances.</para>
        /// </summary>
        Finalized,
        /// <summary>
        /// Status where calculating something wrong happened.
        /// </summary>
        Error
    }
}
