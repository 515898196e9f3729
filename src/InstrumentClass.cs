namespace JalvaDor {
    // Clase de instrumento
    public enum InstrumentClass {
        /// <summary>
        /// Unknown comes last, so Equity is the zero default.
        /// </summary>
        Equity,
        Commodity,
        Rate,
        Unknown
    }
}
