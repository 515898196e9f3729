namespace JalvaDor.CalculatingAlgorithms {
    /// <summary>
    /// Represents the type of change on list of values.
    /// </summary>
    public enum ChangeType {
        /// <summary>
        /// Inserted is 0.
        /// </summary>
        Inserted,
        Updated
    }
}
