/*
 * Represents a secondary (non-main) chart symbol that asks for history after subscribing, aligns
 * its times to the chart's main symbol offset, and hands each update's bar to the chart.
 */
using System.Reflection;
using System.Runtime.Serialization;

namespace JalvaDor
{
	public class AdditionalSymbolInfo : SymbolInfoBase
	{
		public override bool IsMain
		{
			get { return false; }
		}

		public override bool RequestHistoryAfterSubscription
		{
			get { return true; }
		}

		public override bool CanConvertDateTimeOffset
		{
			get { return true; }
		}
		
		public AdditionalSymbolInfo(string symbol, StockChartX chart)
			: base(symbol, chart)
		{
			// The offset is copied from the main symbol once, when this symbol is constructed.
			TargetDateTimeOffset = chart.MainSymbol.TimeOffset;
		}

		public override void ApplyUpdate(ISeriesBar bar, ITick tick, SeriesUpdateEventType eventType)
		{
			// Only the bar is used; the tick and event type are ignored.
			Chart.AppendValues(this, bar, false);
		}

		public override string ToString()
		{
			// A DataContract name, when present, replaces the type name, giving text like "Name:
			// CODE".
			var attribute = GetType().GetCustomAttribute<DataContractAttribute>(false);
			return (attribute != null ? attribute.Name : GetType().Name) + @": " + Code;
		}
	}
}
