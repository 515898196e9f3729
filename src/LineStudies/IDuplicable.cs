namespace JalvaDor.LineStudies {
    /// <summary>
    /// Interfaz genérica para duplicar líneas de estudio.
    /// </summary>
    public interface IDuplicable {
        /// <summary>
        /// Duplica esta instancia desde una fuente.
        /// </summary>
        /// <param name="source">Instancia fuente desde dónde clonar.</param>
        /// <returns>Instancia duplicada.</returns>
        LineStudy Duplicate(ChartPanel panel, LineStudy source);
    }
}
