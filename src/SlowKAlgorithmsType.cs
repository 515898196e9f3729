namespace JalvaDor {
    /// <summary>
    /// Algoritmo para calcular el SlowK en el indicador "Oscilador Stochastic"
    /// </summary>
    public enum SlowKAlgorithmsType {
        /// <summary>
        /// None is -1, so Iteration is 0, the default of an unset field; the other values are one
        /// lower than in MovingAverageType.
        /// </summary>
        [CultureEnum("NONE")]
        None = -1,
        [CultureEnum("ITERATION")]
        Iteration,
        [CultureEnum("SIMPLE")]
        Simple,
        [CultureEnum("WEIGHTED")]
        Weighted,
        [CultureEnum("DAMPED")]
        Damped,
        [CultureEnum("EXPONENTIAL")]
        Exponential,
        [CultureEnum("TRIANGULAR")]
        Triangular
    }
}
