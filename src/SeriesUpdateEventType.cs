namespace JalvaDor {
	/// <summary>
	/// Definición del posible tipo de evento dentro de las serias, apertura de serie, cierre, actualización simple...
	/// </summary>
	public enum SeriesUpdateEventType {
		/// <summary>
		/// New is 0.
		/// </summary>
		New,
		Close,
        Update
	}
}
