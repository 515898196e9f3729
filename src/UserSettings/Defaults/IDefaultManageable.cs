namespace JalvaDor.UserSettings.Defaults {
    /// <summary>
    /// <para>Interfaz que debe ser implementada por un objeto que use la interfaz IDefaultConvertible.</para>
    /// <para>Añade métodos para manejar el contenido del default.</para>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IDefaultManageable<T> where T : class {
        /// <summary>
        /// Aplica el objeto por defecto si lo hubiera.
        /// </summary>
        /// <returns>Instancia por defecto del objeto.</returns>
        T ApplyDefault();
        /// <summary>
        /// Devuelve la instancia por defecto de este objeto. En caso de no existir se creará.
        /// </summary>
        /// <returns>Instancia por defecto de este objeto.</returns>
        T GetDefault();
        /// <summary>
        /// Establece un nuevo objeto por defecto con los datos de esta instancia o los nuevos enviados como parámetro.
        /// </summary>
        /// <param name="defaultObject">Objeto datos por defecto.</param>
        void SetDefault(T defaultObject = null);
        /// <summary>
        /// Resetea a usar el default de librería para una instancia.
        /// </summary>
        void RestoreDefault();
    }
}
