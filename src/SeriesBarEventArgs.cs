/*
 * Carries a symbol, a bar and a tick together as event data, set once in the constructor and
 * read-only to outside code.
 */
using System;

namespace JalvaDor
{
	public class SeriesBarEventArgs : EventArgs
	{
		public ISymbolInfo Symbol
		{
			get;
			private set;
		}

		public ISeriesBar SeriesBar
		{
			get;
			private set;
		}

		public ITick Tick
		{
			get;
			private set;
		}

		public SeriesBarEventArgs(ISymbolInfo symbol, ISeriesBar bar, ITick tick)
		{
			Symbol = symbol;
			SeriesBar = bar;
			Tick = tick;
		}
	}
}
