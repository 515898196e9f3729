namespace JalvaDor
{
	using System;

	/// <summary>
	/// Series manage for the <c>SeriesType.Daily</c>.
	/// </summary>
	public class SeriesManagerDaily : SeriesManagerBase
	{	
		#region SeriesManagerBase overrides

		/// <summary>
		/// Gets true if series does not have bars.
		/// </summary>
		public override bool IsEmpty
		{
			get { return false; }
		}
		#endregion

		#region Construction
		/// <summary>
		/// Initialize a new instance of <c>SeriesManagerDaily</c>.
		/// </summary>
		public SeriesManagerDaily(ISymbolInfo symbol)
			: base(symbol)
		{
		}
		#endregion

		public override ISeriesBar CreateNewBar(ITick tick, bool raiseEvent = true)
		{
			// The previous bar is closed only when events are raised and it holds data, so closing
			// always comes before opening the next bar.
			if (raiseEvent && CurrentBar != null && !CurrentBar.IsEmpty)
				RaiseSeriesBarCloseEvent();

			var date = tick.Date.Date;
			ISeriesBar bar = new SeriesBar(tick);
			bar.DataType = SeriesDataType.RealTimeBuilt;
			// Daily bars are keyed at noon of the trading day, e.g. a tick at 15:42 on a given day
			// yields 12:00 that day, matching the key used by ApplyUpdate.
			bar.Date = date.AddHours(12);
			bar.TradePeriodID = string.Empty;

			// With raiseEvent false the bar is built and returned but not stored, not made current
			// and no event fires.
			if (raiseEvent)
			{
				CurrentBar = bar;
				AddSeries(CurrentBar);
				RaiseSeriesBarNewEvent();
			}

			return bar;
		}

		/// <summary>
		/// Update the last bar with data from the provided <c>tick</c>.
		/// </summary>
		public override void UpdateLastBar(ITick tick)
		{
			// High and Low widen only, while volume and counts are replaced, so tick values are
			// taken as running day totals.
			CurrentBar.High = Math.Max(CurrentBar.High, tick.High);
			CurrentBar.Low = Math.Min(CurrentBar.Low, tick.Low);
			CurrentBar.Close = tick.Close;
			CurrentBar.Volume = tick.Volume;
			CurrentBar.Settlement = tick.Settlement;
			CurrentBar.TradeCount = tick.TradeCount;
			CurrentBar.TradeContracts = tick.TradeContracts;
			CurrentBar.Quantity = tick.Quantity;

			RaiseSeriesBarUpdateEvent();
		}

		/// <summary>
		/// Update series with the <c>tick</c> information.
		/// </summary>
		public override void Synchronize(ITick tick)
		{
			if (Synchronized)
				return;

			if (tick.IsEmpty)
				return;

			// When the tick cannot be applied, the last history bar seeds the live bar instead.
			if (!CanApplyAfterMarketUpdate(tick))
				tick = LastHistoryBar.Clone() as ISeriesBar;

			CreateNewBar(tick);

			Synchronized = true;
		}

		/// <summary>
		/// Applies update to series.
		/// </summary>
		public override void ApplyUpdate(ITick tick)
		{
			base.ApplyUpdate(tick);

			// pass none trade data to the pending trade
			if (tick.DataType != SeriesDataType.Trade)
				return;

			if (tick.IsEmpty)
				return;

			if (!CanApplyAfterMarketUpdate(tick))
				return;

			// Normalizing to noon before the lookup keeps every tick of one day on the same bar
			// key.
			tick.Date = tick.Date.Date.AddHours(12);

			if (Bars.ContainsKey(tick.Date))
				UpdateLastBar(tick);
			else
				CreateNewBar(tick);
		}
	}
}
