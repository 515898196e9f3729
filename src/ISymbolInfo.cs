using System;
using System.Collections.Generic;
namespace JalvaDor {
    /// <summary>
    /// Interfaz genérica de un símbolo.
    /// </summary>
    public interface ISymbolInfo : ITimerObserver {
		#region Events
		/// <summary>
		/// Evento disparado cuando el símbolo recibe series históricas
		/// </summary>
		event EventHandler<SeriesArgs> SeriesReceived;

		/// <summary>
		/// Evento disparado cuando el símbolo recibe datos históricos para un símbolo secundario
		/// </summary>
		event EventHandler<HistoricalDataArgs> HistoricalDataReceived;

		/// <summary>
		/// Evento disparado cuando existe un error en la solicitud de las series
		/// </summary>
		event EventHandler<RequestErrorArgs> SeriesRequestError;

		/// <summary>
		/// Evento disparado cuando la serie del símbolo cambia por otra, en este caso la serie anterior no se reutiliza
		/// </summary>
		event EventHandler<SeriesManagerChangedEventArgs> SeriesManagerChanged;
		#endregion

		#region Properties
		/// <summary>
		/// Numeric table identifier; its meaning is not defined by this interface.
		/// </summary>
		int TradePeriodsTableId { get; }

		StockChartX Chart { get; }

		/// <summary>
		/// Fecha a partir de la cual de desean cargar los datos históricos, si es null se respeta el 
		/// número de barras configurado en la propiedad NumberOfBars del StockChartX
		/// </summary>
		DateTime? HistoryStartDate { get; set; }

		/// <summary>
		/// Read-only offset paired with TargetDateTimeOffset, which can be set.
		/// </summary>
		int TimeOffset { get;  }

		bool CanConvertDateTimeOffset { get;  }

		/// <summary>
		/// Offset de tiempo que se debería de aplicar a las series recibidas
		/// </summary>
		int TargetDateTimeOffset { get; set; }

        /// <summary>
        /// Permite al StockChartX actualizar las barras actuales en caso de se reciban
        /// sus actualizaciones pasando un intervalo determinado de tiempo.
        /// (Se usara cuando no exista datos reales del mercado pero si actualizaciones periódicas de precios)
        /// </summary>
        bool CanUpdateInDelayMode { get; set; }

        /// <summary>
        /// Nombre del símbolo
        /// </summary>
        string Code { get;  }

		/// <summary>
		/// Decimales para represente la precisión que se debe aplicar a los datos que provienen de este símbolo
		/// </summary>
		int DecimalPlaces { get;  }

		/// <summary>
		/// Flag que indica si este símbolo tiene valores en días no laborables (Fin de semana, festivos u otros)
		/// </summary>
		bool HasTradesOnWeekends { get;  }

		/// <summary>
		/// ID único de símbolo, puede estar formado por el codigo mas valores adicionales
		/// e identifica al símbolo general
		/// </summary>
		string ID { get; } 

		/// <summary>
		/// Primer contexto de request de este símbol, en caso de no estar suscrito es NUll
		/// </summary>
		RequestContext InitialContext { get; }

		/// <summary>
		/// Indica si el símbolo está en modo delay
		/// </summary>
		bool IsDelayMode { get; }

		/// <summary>
		/// Indica si un símbolo no contiene ningún dato
		/// </summary>
		bool IsEmpty { get; }

		/// <summary>
		/// Indica si este símbolo es el principal del gráfico o uno secundario
		/// </summary>
		bool IsMain { get; }

		/// <summary>
		/// Ultimo tick recivido del símbolo
		/// </summary>
		ITick LastTick { get; } 

		/// <summary>
		/// Barra actual que se está construyendo con los últimos ticks recividos
		/// </summary>
		ISeriesBar CurrentBar { get; }

		/// <summary>
		/// Barra actual sin formularles aplicadas
		/// </summary>
		ISeriesBar CurrentRawBar { get; }

		/// <summary>
		/// Indica si es necesario realizar una neuva petición histórica una vez el símbolo entra en suscripción de datos RT
		/// </summary>
		bool RequestHistoryAfterSubscription { get;  }

		/// <summary>
		/// Serie de barras del símbolo
		/// </summary>
		ISeriesManager SeriesManager { get; set; }

		/// <summary>
		/// Indica si el símbolo está suscrito a actuzalizaciones dinámicas de las series
		/// </summary>
		bool Subscribed { get; set; }

		/// <summary>
		/// Último valor de cierre en la serie histórica. Se utilizará para calcular el valor de cierre en las barras en RT con formulas
		/// </summary>
		double FormulaLastCloseUsedHistory { get; set; }

		/// <summary>
        /// Obtiene el nombre del exchange
		/// </summary>
		string ExchangeId { get; }

		/// <summary>
		/// Indica si este símbolo está recibiendo actualizaciones en tiempo real
		/// </summary>
		bool IsRealTimeUpdate { get;  }
		/// <summary>
		/// Número de referencias al símbolo
		/// </summary>
		int ReferenceCount { get; }

		/// <summary>
		/// Indica si este símbolo es susceptible de procesar fórmulas
		/// </summary>
		bool IsFormulaEnabled { get; }

		/// <summary>
		/// Tells callers whether incoming ticks may be processed for this symbol now.
		/// </summary>
		bool CanProcessTicks { get; }

		bool HasSimulatedSeries { get; }

		DateTime? SettlementDate { get; set; }

		/// <summary>
		/// Judged against SettlementDate, which RefreshSettlementState updates from the last tick
		/// date.
		/// </summary>
		bool IsValidLastSettlement { get; }
		#endregion

		#region Public Methods

		/// <summary>
		/// Destrutor de la instancia
		/// </summary>
		void Destroy();

		/// <summary>
		/// Incremento del número de referencias del símbolo
		/// </summary>
		void AddReference();
		/// <summary>
		/// Decremento del número de referencias del símbolo
		/// </summary>
		void RemoveReference();

		/// <summary>
		/// Subscripción a actualizaciones en tiempo real del servidor
		/// </summary>
		void Subscribe();
		/// <summary>
		/// Cancela la subscripción a actualizaciones en tiempo real
		/// </summary>
		/// <param name="force"></param>
		/// <returns></returns>
		bool Unsubscribe(bool force = false);

		/// <summary>
		/// Procesa los metadatos recividos del servidor
		/// </summary>
		/// <param name="data"></param>
		void ProcessMetaData(IDictionary<ChartMetadata, String> data);

		/// <summary>
		/// Configura el contexto de la primera petición
		/// </summary>
		/// <param name="context"></param>
		void SetInitialContext(RequestContext context);

		/// <summary>
		/// Permite al símbolo actualizar las barras antes de su uso. (fuera del ciclo natural de RT)
		/// </summary>
		/// <param name="bar"></param>
		/// <param name="tick"></param>
		/// <param name="eventType"></param>
		void ApplyUpdate(ISeriesBar bar, ITick tick, SeriesUpdateEventType eventType);
		/// <summary>
		/// Maps a date through the symbol's time offset, as governed by TimeOffset and
		/// CanConvertDateTimeOffset.
		/// </summary>
		DateTime GetDateTimeOffSet(DateTime date);

		#region RaiseEvents
		/// <summary>
		/// Lanza el evento que indica que se han recibido series de este símbolo
		/// </summary>
		/// <param name="contextID"></param>
		/// <param name="series"></param>
		void RaiseSeriesReceivedEvent(string contextID, IList<ISeriesBar> series); 

		/// <summary>
		/// Lanza el evento que indica que se han recibido datos históricos para este símbolo
		/// </summary>
		/// <param name="contextID"></param>
		/// <param name="requestDate"></param>
		/// <param name="date"></param>
		/// <param name="value"></param>
		void RaiseHistoricalDataReceivedEvent(string contextID, DateTime requestDate, DateTime date, double value);

		/// <summary>
		/// Lanza el evento que indica que se ha producido un error en la petición de series de este símbolo
		/// </summary>
		/// <param name="contextID"></param>
		/// <param name="errorCode"></param>
		/// <param name="errorMsg"></param>
		void RaiseSeriesRequestErrorEvent(string contextID, string errorCode, string errorMsg);

		/// <summary>
		/// Lanza el evento que indica que la serie de este símbol ha cambiado por otra
		/// </summary>
		/// <param name="refOld"></param>
		/// <param name="refNew"></param>
		void RaiseSeriesManagerChangedEvent(ISeriesManager refOld, ISeriesManager refNew);
		#endregion

		/// <summary>
		/// Returns a tick rather than changing the argument, so callers must use the returned
		/// value.
		/// </summary>
		ITick ApplyFormula(ITick tick);

		/// <summary>
		/// Call with the date of the latest tick so that SettlementDate and IsValidLastSettlement
		/// stay current.
		/// </summary>
		void RefreshSettlementState(DateTime lastTickDate);

		void Reset();
		#endregion

		/// <summary>
		/// Pairs with CurrentRawBar, which is the bar before formulas are applied.
		/// </summary>
		void SetCurrentRawBar(ISeriesBar bar);
    }

}
