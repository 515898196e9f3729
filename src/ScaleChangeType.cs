using System;
namespace JalvaDor {
    /// <summary>
    /// Flags para tipos de cambio interno de los datos de instrumentos.
    /// </summary>
    [Flags]
    public enum ScaleChangeType {
        /// <summary>
        /// Powers of two, so several changes can be combined, for example 1|2 = 3.
        /// </summary>
        None = 0,
        Periodicity = 1,
        StartDate = 2,
        IndexType = 4,
    }
}
