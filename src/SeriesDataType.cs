namespace JalvaDor {
	/// <summary>
	/// Definición de los posibles tipos de cambio sobre las series
	/// </summary>
	public enum SeriesDataType {
		/// <summary>
		/// Unknown is 0, so a tick that is never set has no data type.
		/// </summary>
		Unknown,		// Desconocido
		Refresh,		// Actualización, cuando la serie no contiene datos formación de precio
		Trade,		// Transacción
		History,		// Historia
		RealTimeBuilt	// Tiempo real creada en el control
	}
}
