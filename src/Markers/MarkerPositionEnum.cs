namespace JalvaDor.Markers {
    /// <summary>
    /// Posiciones de checkmark relativas al gráfico.
    /// </summary>
    public enum MarkerPositionEnum {
        /// <summary>
        /// Representación absoluta en base a valores fechas y precios.
        /// </summary>
        Absolute,
        /// <summary>
        /// Representación relativa mediante posiciones de barra y valor en eje Y.
        /// (Barra X sería en base a la fecha, barra Y sería en base de alto y bajo de la barra en cuestión)
        /// </summary>
        Relative
    }
}
