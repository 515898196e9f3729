/*
 * Stores chart symbols in a concurrent dictionary keyed by their ID, supporting add, lookup,
 * removal and enumeration.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using JalvaDor.Extensions;

namespace JalvaDor
{
	public class SymbolCollection : IEnumerable<ISymbolInfo>
	{
		private readonly ConcurrentDictionary<string, ISymbolInfo> Items;

		public int Count
		{
			get { return Items.Count; }
		}

		public void Add(ISymbolInfo symbol)
		{
			// A symbol whose ID is already present is ignored, so the first one added is kept.
			Items.TryAdd(symbol.ID, symbol);
		}


		public bool TryGetValue(string symbolID, out ISymbolInfo symbol)
		{
			var result = Items.TryGetValue(symbolID, out symbol);
			// On a miss the out value is the shared empty symbol rather than null, while the
			// return value still reports the miss.
			if (!result)
				symbol = StockChartX.EmptySymbolInfo;
			return result;
		}

		public void Remove(ISymbolInfo symbol)
		{
			ISymbolInfo item;
			// Removal goes by ID alone, and an absent ID is a no-op.
			Items.TryRemove(symbol.ID, out item);
		}

		public IEnumerator<ISymbolInfo> GetEnumerator()
		{
			// Iterates a snapshot of the values taken at this call.
			return Items.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public SymbolCollection()
		{
			Items = new ConcurrentDictionary<string, ISymbolInfo>();
		}
	}
}
