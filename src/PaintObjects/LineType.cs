namespace JalvaDor.PaintObjects {
    /// <summary>
    /// Enumeración de diferentes tipos de líneas.
    /// </summary>
    public enum LineType {
        /// <summary>
        /// Horizontal is 0.
        /// </summary>
        Horizontal,
        Inclined,
        /// <summary>
        /// A line from a point out to one side, extended as a horizontal line.
        /// </summary>
        Ray
    }
}
