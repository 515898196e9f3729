namespace JalvaDor {
    /// <summary>
    /// Tipos de reajuste del eje Y para un resize.
    /// Default: Ajuste completo.
    /// MaxValueOnly: Se respeta el valor mínimo.
    /// Fixed: Se respetan ambos valores.
    /// </summary>
    public enum ResizeScaleMode {
        /// <summary>
        /// Default is 0; Fixed keeps both bounds when resizing.
        /// </summary>
        Default,
        MaxValueOnly,
        Fixed
    }
}
