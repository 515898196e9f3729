namespace JalvaDor {
	/// <summary>
	/// Enum que describe el posible motivo de una petición de series
	/// </summary>
	public enum SeriesRequestReason {
		/// <summary>
		/// NormalRequest is 0; values state what prompted a series request.
		/// </summary>
		NormalRequest,
        BackNavigation,
        IndicatorFill,
		FixIntradayBar,
		AdditionalSymbolRequest,
		HistoricalData,
        Unknown
	}
}
