namespace JalvaDor.Markers {
    /// <summary>
    /// Representa los tipos de marker que existen.
    /// </summary>
    public enum MarkerTypeEnum {
        /// <summary>
        /// Hace referencia a markers que representan datos
        /// de la empresa (Dividendos, etc..)
        /// </summary>
        Events,
        /// <summary>
        /// <para>Hace referencia a markers que usan los círculos blanco y negro.</para>
        /// <para>Recibe datos de las caídas de precio y alzas basándose en formaciones por velas japonesas.</para>
        /// </summary>
        Sequentials,
        /// <summary>
        /// <para>Hace referencia a markers que usan los círculos morados.</para>
        /// <para>Recibe datos de las caídas de precio y alzas basándose en un cálculo genérico.</para>
        /// </summary>
        Facts,
        /// <summary>
        /// Hace referencia a los periodos temporales que pulsamos en la escala X.
        /// </summary>
        DelayTime
    }
}
