/*
 * Event data that pairs a symbol with one tick, both fixed by the constructor and read-only to
 * other classes.
 */
using System;


namespace JalvaDor
{
	public class SeriesTickEventArgs : EventArgs
	{
		public ISymbolInfo Symbol
		{
			get;
			private set;
		}

		public ITick Tick
		{
			get;
			private set;
		}

		public SeriesTickEventArgs(ISymbolInfo symbol, ITick tick)
		{
			Symbol = symbol;
			Tick = tick;
		}
	}
}
