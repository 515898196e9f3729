namespace JalvaDor.UserSettings.Defaults {
    /// <summary>
    /// Representa el origen de los valores por defecto.
    /// </summary>
    public enum DefaultMode {
        /// <summary>
        /// No hay valores establecidos, se debe usar el default de librería si existiera, null en caso contrario.
        /// </summary>
        None,
        /// <summary>
        /// Los valores provienen de una instancia guardada por el usuario.
        /// </summary>
        User,
        /// <summary>
        /// Los valores provienen de la librería de StockChart X.
        /// </summary>
        Factory
    }
}
