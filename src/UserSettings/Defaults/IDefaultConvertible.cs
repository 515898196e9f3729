namespace JalvaDor.UserSettings.Defaults {
    /// <summary>
    /// Interfaz que indica que un objeto puede ser convertible bidireccionalmente con un objeto target genérico.
    /// </summary>
    public interface IDefaultConvertible<T> where T : class {
        /// <summary>
        /// Crea las instancias del objeto target en función del contenido actual de la instancia.
        /// </summary>
        /// <returns>Intancia del objeto target.</returns>
        T CreateDefaultData();
        /// <summary>
        /// Actuliza la instancia en función de los datos contenidos en el último objeto seteado para el default.
        /// </summary>
        void UpdateFromDefaultData();
    }
}
