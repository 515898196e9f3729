namespace JalvaDor.LineStudies {
    /// <summary>
    /// Interfaz para objetos clonables y tipados.
    /// </summary>
    public interface ICloneable<T> {
        /// <summary>
        /// The typed result avoids the cast needed by ICloneable.
        /// </summary>
        T Clone();
    }
}
