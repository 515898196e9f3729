namespace JalvaDor.PaintObjects {
    /// <summary>
    /// Enumeración de diferentes tipos de líneas.
    /// </summary>
    public enum LineType {
        /// <summary>
        /// Horizontal is 0.
        /// </summary>
        Horizontal,
        Inclined
    }
}
