namespace JalvaDor {
    /// <summary>
    /// Representa el tipo de TabItem seleccionado.
    /// Option: Opciones.
    /// LineStudy: Herramientas de línea.
    /// Formula: Indicadores.
    /// </summary>
    public enum TabItemType {
        /// <summary>
        /// None is -1, so Option is 0, the default.
        /// </summary>
        None = -1,
        Option,
        Formula,
        LineStudy
    }
}
