/*
 * Contract for a symbol's store of bars keyed by date. Series and historical data come in through
 * the OnReceive callbacks and OnHistoricalData, and ticks build new bars or update the last one.
 * Pending ticks are counted by TickQueueCount and taken through TryGetTick or ProcessTicks.
 * Changes surface as new, update, close and tick events, which the Raise methods can also fire
 * directly.
 */
using System;
using System.Collections.Generic;
namespace JalvaDor {
	/// <summary>
	/// Interfaz de control de series y ticks, encargado de actualizar series
	/// </summary>
	public interface ISeriesManager {
		ISymbolInfo Symbol { get; }
		int FixBarPeriodCount { get; set; }
		bool HasToFixBar { get; set; }
		ISeriesBar CurrentBar { get; }
		ISeriesBar LastHistoryBar { get; }
		ITick LastTick { get; set; }
		ITick LastRawTick { get; }
		bool HistoryLoaded { get; }
		bool HistoryRequested { get; set; }
		bool Synchronized { get; }
		int TickQueueCount { get; }
		bool IsEmpty { get; }
		bool IsIntraday { get; }
		ICollection<DateTime> SeriesDates { get; }
		IDictionary<DateTime, ISeriesBar> Bars { get; }

		// Eventos
		event EventHandler<SeriesBarEventArgs> SeriesBarNew;
		event EventHandler<SeriesBarEventArgs> SeriesBarUpdate;
		event EventHandler<SeriesBarEventArgs> SeriesBarClose;
		event EventHandler<SeriesTickEventArgs> TickUpdate;

		void AddSeries(ISeriesBar bar);
		void RemoveSeries(ISeriesBar bar);

		/// <summary>
		/// Try pattern: the bool result says whether a tick was placed in the out parameter.
		/// </summary>
		bool TryGetTick(out ITick tick);

		void OnReceiveSeries(string contextID, IList<IDictionary<ChartValues, String>> series, IDictionary<ChartMetadata, String> metadata);
		void OnReceiveSeriesSync(string contextID, IList<IDictionary<ChartValues, String>> series, IDictionary<ChartMetadata, String> metadata);
		void OnReceiveSeriesError(string contextID, string errorCode, string errorMsg);
		void OnHistoricalData(string contextID, DateTime requestDate, DateTime closeDate, double closeValue);

		/// <summary>
		/// The optional raiseEvent argument defaults to true, so callers that omit it ask for the
		/// event.
		/// </summary>
		ISeriesBar CreateNewBar(ITick tick, bool raiseEvent = true);

        void UpdateLastBar(ITick tick);

		void Reset(); void Synchronize(ITick tick);

        bool TryGetSeriesBar(DateTime date, out ISeriesBar item);

        void ApplyUpdate(ITick tick);

        void ProcessTicks();

        void Update(IDictionary<ChartValues, string> data);

        void RaiseSeriesBarUpdateEvent();

        void RaiseSeriesBarNewEvent();

        void RaiseSeriesBarCloseEvent();

        void RaiseTickUpdateEvent();
    }
}
