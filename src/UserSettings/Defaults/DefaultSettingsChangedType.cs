namespace JalvaDor.UserSettings.Defaults {
    /// <summary>
    /// Representa el tipo de acción realizada sobre los settings de default.
    /// </summary>
    public enum DefaultSettingsChangedType {
        /// <summary>
        /// Un item fue reseteando o se entró al modo Factory.
        /// </summary>
        Reseted,
        /// <summary>
        /// Todos los items fueron reseteados o se entró al modo Factory.
        /// </summary>
        AllReseted,
        /// <summary>
        /// Se aplicaron nuevos valores a un item.
        /// </summary>
        Updated
    }
}
