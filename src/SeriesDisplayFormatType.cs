namespace JalvaDor {
    /// <summary>
    /// Use Default for the default value.
    /// </summary>
    public enum SeriesDisplayFormatType {
        /// <summary>
        /// Default is 0, per the summary.
        /// </summary>
        Default,
        Quantity,
        Numeric,
        Custom
    }
}
