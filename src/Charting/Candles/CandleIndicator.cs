using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using JalvaDor;
using JalvaDor.PriceStyles;
namespace Charting.Candles
{
	internal partial class CandleIndicator : App.Charting.Ranges.SeriesRange
	{
		private double halfWidth;
		public double Scale;
	/// <summary>
	/// Scale starts at 1, which leaves prices unchanged in EnumerateRanges.
	/// </summary>
	public CandleIndicator( int restoreAfter, int displayedBarCount , JalvaDor.Series[] overlays ) : base(restoreAfter, displayedBarCount, overlays) {
	Scale = 1;
	}

		public double GetHalfWidth() {
			return halfWidth;
		}

		public void SetHalfWidth(double value) {
			halfWidth = value;
		}

		public IEnumerable<Candle> EnumerateCandles() {		// one candle per visible bar, missing bars leave their column empty
			var chartPanel = Series[0].Panel;
			var chart = chartPanel.Chart;
			var openSeries = Series[0];
			var highSeries = Series[1];
			var lowSeries = Series[2];
			var closeSeries = Series[3];
			int column = 0;
			for (int Index = StartIndex; Index < EndIndex; Index ++) {
				var open = (openSeries.HasValue(Index) ? openSeries[Index] : (double?)null);
				// A missing value still uses up a column, so the later bars keep their x
				// positions.
				if (!open.HasValue) { ++column; continue; }
				var high = (highSeries.HasValue(Index) ? highSeries[Index] : (double?)null);
				if (!high.HasValue) { ++column; continue; }
				var low = (lowSeries.HasValue(Index) ? lowSeries[Index] : (double?)null);
				if (!low.HasValue) { ++column; continue; }
				var close = (closeSeries.HasValue(Index) ? closeSeries[Index] : (double?)null);
				if (!close.HasValue) { ++column; continue; }
				var highY = highSeries.GetY( high.Value );
				var lowY = lowSeries.GetY( low.Value );
	
	            if (highY == lowY) highY = lowY - 2;   // if drawing flat line, draw slightly higher so it doesn't look like a dash
	
				var direction = open > close ? CandleType.Down : open < close ? CandleType.Up : CandleType.NoChange;
	
				// When there is no previous bar, or the previous close is missing or equal, the
				// direction stays NoChange.
				if (direction == CandleType.NoChange) {		// flat candle: take the direction from the previous close
					if (Index > 0) {
						var previousClose = (closeSeries.HasValue(Index-1) ? closeSeries[Index-1] : (double?)null);
						// A null previousClose makes both comparisons false, so the direction
						// stays NoChange.
						direction = close > previousClose ? CandleType.Up : close < previousClose ? CandleType.Down : CandleType.NoChange;
					}
				}
				double yTo;
				double yFrom;
				// Up and NoChange both put close at yFrom and open at yTo, so Top and Bottom are not
				// in a fixed order. Body.Rect sorts them.
				switch (direction) {
					case CandleType.Down: {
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
	            // A body under one unit tall collapses to zero height at yFrom.
	            if (Math.Abs(yTo-yFrom) < 1.0) {
	                yTo = yFrom;
	            }
				var xFrom = chart.GetXPixel(column++);
				yield return new Candle { Wick = (open.Value!=high.Value || high.Value!=low.Value || low.Value!=close.Value) 
					? new Wick { Column = xFrom , High = highY , Low = lowY } : null  // don't draw high/low line if everything is the same (i.e. doji)
					, Body = new Body { Direction = direction
						, Left = xFrom - GetHalfWidth()  
						, Top = yFrom , Right = xFrom + GetHalfWidth() , Bottom = yTo } };
			}
		}

		public IEnumerable<Candle> EnumerateRanges() {		// scaled prices, bars thinned out when candles get too narrow
		    var lineWidth = GetHalfWidth() * 2;
		    // A line width of 1 or more gives an interval of 1, which draws every bar.
		    var barInterval = Math.Ceiling(1 / lineWidth);
			var chartPanel = Series[0].Panel;
			var chart = chartPanel.Chart;
			var openSeries = Series[0];
			var highSeries = Series[1];
			var lowSeries = Series[2];
			var closeSeries = Series[3];
			int column = 0;
			for (int Index = StartIndex; Index < EndIndex; Index ++) {
				// Dividing a null by Scale stays null, so the HasValue checks below still catch
				// missing data. Scale must not be zero.
				var open = (openSeries.HasValue(Index) ? openSeries[Index] : (double?)null) / Scale;
				if (!open.HasValue) { ++column; continue; }
				var high = (highSeries.HasValue(Index) ? highSeries[Index] : (double?)null) / Scale;
				if (!high.HasValue) { ++column; continue; }
				var low = (lowSeries.HasValue(Index) ? lowSeries[Index] : (double?)null) / Scale;
				if (!low.HasValue) { ++column; continue; }
				var close = (closeSeries.HasValue(Index) ? closeSeries[Index] : (double?)null) / Scale;
				if (!close.HasValue) { ++column; continue; }
				var highY = highSeries.GetY( high.Value );
				var lowY = lowSeries.GetY( low.Value );
	
				var direction = open > close ? CandleType.Down : open < close ? CandleType.Up : CandleType.NoChange;
	
				if (direction == CandleType.NoChange) {		// flat candle: take the direction from the previous close
					if (Index > 0) {
						// The previous close is scaled too, so the comparison uses the same units
						// as close.
						var previousClose = (closeSeries.HasValue(Index-1) ? closeSeries[Index-1] : (double?)null) / Scale;
						direction = close > previousClose ? CandleType.Up : close < previousClose ? CandleType.Down : CandleType.NoChange;
					}
				}
				double yTo;
				double yFrom;
				switch (direction) {
					case CandleType.Down: {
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
	            // The body is pushed down to exactly one unit tall, unlike the other variants,
	            // which collapse a thin body to zero height.
	            if (Math.Abs(yTo-yFrom) < 1.0) yTo = yFrom + 1.0;	// make sure horizontal candle stick is visible
				// Only every barInterval-th column gets a candle; the skipped column still
				// advances so the kept ones stay at their true x. With a half width of 0.2 the
				// line width is 0.4, barInterval is Ceiling(2.5) = 3, and columns 0, 3, 6 are
				// drawn.
				if (barInterval > 1 && (column % barInterval) != 0) { ++column; continue; }
				var xFrom = chart.GetXPixel(column++);
				yield return new Candle { Wick = new Wick { Column = xFrom , High = highY , Low = lowY } 
					, Body = new Body { Direction = direction      // draw floating rectangle
						, Left = xFrom - GetHalfWidth() + 0.5  
						, Top = yFrom , Right = xFrom + GetHalfWidth() - 0.5, Bottom = yTo } };
			}
		}


		public class Wick {
			public double Column;
			public double High;
			public double Low;
		}

		public class Body {
			public double Left;
			public double Right;
			public double Top;
			public double Bottom;
			public CandleType Direction;
			public Rect Rect {
				get {
					// Left/Right and Top/Bottom may arrive in either order. Min and Abs make the
					// width and height never negative.
					return new Rect(Math.Min(Left, Right), Math.Min(Top, Bottom), Math.Abs(Left - Right), Math.Abs(Top - Bottom));
				}
			}
		}

		public class Candle {
			public Wick Wick;
			public Body Body;
		}
	}
}
