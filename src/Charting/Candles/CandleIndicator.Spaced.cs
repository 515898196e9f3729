using System.Collections.Generic;
using JalvaDor;
namespace Charting.Candles
{
	internal partial class CandleIndicator
	{
		public IEnumerable<Candle> EnumerateSpacedCandles() {		// all records, missing bars are skipped without leaving a gap
			var chartPanel = Series[0].Panel;
			var chart = chartPanel.Chart;
			// This runs before any pixel is worked out, passing all four series indexes to the
			// chart.
			chart.ojP0QvTK4J.hHbAael0Ld(new int[] { Series[0].SeriesIndex, Series[1].SeriesIndex, Series[2].SeriesIndex, Series[3].SeriesIndex });
			var openSeries = Series[0];
			var highSeries = Series[1];
			var lowSeries = Series[2];
			var closeSeries = Series[3];
			int column = 0;
			// This walks every record, not the visible StartIndex..EndIndex range, and starts at
			// column 0.
			for (int Index = 0; Index < chart.RecordCount; Index ++) {
				var open = openSeries[Index].Value;
				// A missing value does not advance the column, so the next complete bar takes its
				// place.
				if (!open.HasValue) continue;
				var high = highSeries[Index].Value;
				if (!high.HasValue) continue;
				var low = lowSeries[Index].Value;
				if (!low.HasValue) continue;
				var close = closeSeries[Index].Value;
				if (!close.HasValue) continue;
				var highY = highSeries.GetY( high.Value );
				var lowY = lowSeries.GetY( low.Value );
	
	            if (highY == lowY) highY = lowY - 2;   // if drawing flat line, draw slightly higher so it doesn't look like a dash
	
				// No previous close lookup is done here, so an equal open and close stays Same.
				var direction = open > close ? CandleDirection.Down : open < close ? CandleDirection.Up : CandleDirection.Same;
				double yTo;
				double yFrom;
				switch (direction) {
					case CandleDirection.Down: {
						yFrom = openSeries.GetY(open.Value);
						yTo = closeSeries.GetY(close.Value);
						break;
					}
					default: {
						yFrom = openSeries.GetY(close.Value);
						yTo = closeSeries.GetY(open.Value);
						break;
					}
				}
				// The column counts only complete bars, so it can differ from Index.
				var xFrom = chart.GetXPixel(column++);
				yield return new Candle { Wick = (open.Value!=high.Value || high.Value!=low.Value || low.Value!=close.Value) 
					? new Wick { Column = xFrom , High = highY , Low = lowY } : null  // don't draw high/low line if everything is the same (i.e. doji)
					, Body = new Body { Direction = direction
						, Left = xFrom - GetHalfWidth()  
						, Top = yFrom , Right = xFrom + GetHalfWidth() , Bottom = yTo } };
			}
		}
	}
}
