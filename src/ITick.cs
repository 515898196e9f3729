using System;
namespace JalvaDor {
	/// <summary>
	/// Inherits the untyped ICloneable, so Clone returns object and the result must be cast to
	/// ITick.
	/// </summary>
	public interface ITick : ICloneable {
		// Fecha de referencia, ejem la fecha de última modificación o la fecha en la que se ha recivido si no conoce la
		// otra
		// (Se usa para anular las actualizaciones ya utilizadas)
		DateTime ReferenceDate { get; }
		
		// Fecha de este tick (Trade) o fecha del último tick (Update)
		DateTime Date { get; set; }
		
		// Precio de apertura
		double Open { get; set; }
		
		// Precio mas alto
		double High { get; set; }
		
		// Precio más bajo
		double Low { get; set; }
		
		// Precio de cierre
		double Close { get; set; }
		
		// Quantity de la negociación (Volumen * Tamaño de contrato)
		double Quantity { get; set; }
		
		// Volumen de negociación
		double Volume { get; set; }

        // Frecuencia de negociación
        long TradeCount {get; set; }

        // Open interest
        double OpenInterest { get; set; }
        
        // Tamaño de contrato de este tick
        double TradeContracts { get; set; }
        
        // Contador de series de esta misma fecha
        long TotalTradeCount { get; set; }
        
        
        // ID del tipo periodo sobre el que se ha formado este tick
        string TradePeriodID { get; set; }
        
        // Tipo de actualización que aporta este tick a la serie
        SeriesDataType DataType { get; set; }
        
        // Liquidación
        double Settlement { get; set; }
        
        // Indica si este tick contiene algún valor numérico aplicado
        bool IsEmpty { get; }
        
        // Indica si este tick se ha formado con un ID de periodo válido
        bool HasValidTradePeriodID { get; }
	}
}
