/*
 * Computes trend indicators from price series held in DataTables: a Parabolic SAR with its trend
 * direction, a directional-movement set built on true range, Aroon up/down with their oscillator,
 * and a multi-pass deviation from a chosen moving average. Each method sizes its output series
 * from cursor.RecordCount(), fills rows by 1-based index and returns them as columns of a new
 * DataTable. CalculateTrendStrength feeds CalculateDirectionalMovement's true-range column through
 * MovingAverageCalculator's Wilder smoothing. Several methods end with cursor.MoveFirst(), so the
 * caller gets the cursor back at its start.
 */
namespace Indicators {
	internal partial class IndicatorCalculator {
		/// <summary>
		/// Walks each bar once, carrying the SAR, acceleration factor and running extremes forward,
		/// and writes the SAR and a direction of 1 or -1 into two series. The cursor advances once
		/// per bar and is rewound at the end; three or fewer records return an empty table.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateParabolicSar(DataTables.MarketDataCursor cursor,  DataTables.DataSeries  highSeries,  DataTables.DataSeries  lowSeries,  double  accelerationStep,  double  accelerationMax,  string  name) {
			 DataTables.DataTable  result=new  DataTables.DataTable (); int  offset=0; int  count=cursor.RecordCount(); if(count<=3) {
				return  result;
			}
			// step is both the starting factor and its increment, capped by maxFactor; lastHigh
			// and lastLow keep the previous bar's extremes so a new high or low can be detected.
			var  sar= new   DataTables.DataSeries (count, name); var  trend= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(6136)); double  step=accelerationStep; double  maxFactor=accelerationMax; int  direction=0; double  factor=accelerationStep; double  extremeHigh=0; double  extremeLow=0; double  previousSar=0; double  currentSar=0; double  lastHigh=0; double  lastLow=0; for (int  bar=0; bar<count; ++bar) {
				int  index= offset+bar+1; double  high= System.Convert.ToDouble(highSeries.Value(index)); double  low= System.Convert.ToDouble(lowSeries.Value(index)); if(bar==0) {
					// The first bar always opens an uptrend, and since previousSar is still 0 its
					// SAR is factor times the high, clamped to the low: step 0.02 on a 50/49 bar
					// gives 1.0.
					direction=1; factor=step; extremeHigh = high; extremeLow=low;  currentSar=previousSar+factor*(extremeHigh-previousSar); if(currentSar>low)currentSar=low;
				} else  {
					// Extremes accumulate through lastHigh and lastLow until a reversal resets
					// them to the current bar. A downtrend flips up when the high reaches the SAR,
					// mirroring the uptrend case from the extreme low.
					double  previousHigh= System.Convert.ToDouble(highSeries.Value(index-1)); double  previousLow= System.Convert.ToDouble(lowSeries.Value(index-1));  extremeHigh=System.Math.Max(high,lastHigh); extremeLow=System.Math.Min(low,lastLow); if(1==direction) {
						// On reversal the new SAR starts at the finished trend's highest high,
						// moves toward the current low with the factor reset to step, and is kept
						// no lower than this and the previous bar's high.
						if(low<=currentSar) {
							direction = -1;  previousSar=extremeHigh;  extremeHigh = high; extremeLow=low; factor=step; currentSar=previousSar+factor*(extremeLow-previousSar); if(currentSar<high)currentSar=high; if(currentSar<previousHigh)currentSar=previousHigh;
						} else  {
							// The factor grows only on a new extreme high; the else binds to the
							// innermost if, so with step 0.02 and maximum 0.2 a factor of 0.19
							// becomes 0.2, not 0.21.
							previousSar=currentSar; if (extremeHigh>lastHigh) if (factor<maxFactor) if (factor+step>maxFactor) factor=maxFactor; else factor+=step;
							// For a SAR of 10, extreme 12 and factor 0.04 the raw value is 10.08,
							// cut to 10.05 if this or the previous low is 10.05.
							currentSar=previousSar+factor*(extremeHigh-previousSar); if(currentSar>low)currentSar=low; if(currentSar>previousLow)currentSar=previousLow;
						}
					} else if (high>=currentSar) {direction = 1; previousSar=extremeLow;  extremeHigh = high; extremeLow=low; factor=step; currentSar=previousSar+factor*(extremeHigh-previousSar); if(currentSar>low)currentSar=low; if(currentSar>previousLow)currentSar=previousLow;
					} else  {
						// Mirrors the uptrend: the factor grows only on a new extreme low, and the
						// SAR may not fall below this or the previous bar's high.
						previousSar=currentSar; if (extremeLow<lastLow) if (factor<maxFactor) if (factor+step>maxFactor) factor=maxFactor; else factor+=step;
						currentSar = previousSar + factor * (extremeLow - previousSar); if (currentSar<high) currentSar = high; if (currentSar<previousHigh) currentSar = previousHigh;
					}
				} lastHigh = extremeHigh;  lastLow = extremeLow;  sar.Value(index, currentSar); trend.Value(index, direction); cursor.MoveNext();
			} cursor.MoveFirst(); result.AddColumn(sar); result.AddColumn(trend);
			return  result;
		}
		/// <summary>
		/// Returns ADX, ADXR, DX, smoothed true range, -DI and +DI in that column order; rows start
		/// at 2 because each bar is compared with the one before.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateTrendStrength(DataTables.MarketDataCursor cursor,  DataTables.DataTable  prices,  int  period) {
			 MovingAverages.MovingAverageCalculator  factory=new  MovingAverages.MovingAverageCalculator ();  DataTables.DataTable  result=new  DataTables.DataTable ();  DataTables.DataTable  adxTable=new  DataTables.DataTable (); int  index; int  count=cursor.RecordCount();  DataTables.DataTable  rangeTable=CalculateDirectionalMovement( cursor,  prices, StringResources.StringLookup.P3oGDq1uTd(25112));  DataTables.DataSeries  trueRange=rangeTable.GetColumn( StringResources.StringLookup.P3oGDq1uTd(25112));  rangeTable.RemoveColumn( StringResources.StringLookup.P3oGDq1uTd(25112));  DataTables.DataTable  smoothedRange=factory.WellesWilderSmoothing(trueRange, period, StringResources.StringLookup.P3oGDq1uTd(25120));  DataTables.DataSeries  plusMovement= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25134));  DataTables.DataSeries  minusMovement= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25148));  DataTables.DataSeries  minusIndicator= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25162));  DataTables.DataSeries  plusIndicator= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25172));  index=2;
			 // Each +DI and -DI is floor(100 × smoothed movement / smoothed true range). DX is
			 // floor(100 × |plus − minus| / (plus + minus)), written only when difference and sum
			 // are positive: 30 and 10 give 50. ADX, from row period+1, is round((previous ×
			 // (period−1) + DX) / period): period 14, previous 20 and DX 34 give 294/14 = 21. ADXR
			 // rounds the mean of this and the previous ADX.
			 DataTables.DataTable  smoothedPlus,smoothedMinus;  DataTables.DataSeries  directionalIndex, adxSeries, adxrSeries;
			// Null prices read as 0. At most one side gets movement: both negative or tied gives
			// zero to both, otherwise the larger wins and is never negative; a high up 2 with the
			// low up 1 gives plus 2, minus 0.
			for(; index!=count+1;++index) {double  high= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23920),  index)??0; double  previousHigh= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23920),  index-1)??0; double  previousLow= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23932),  index-1)??0; double  low= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23932),  index)??0; double  upMove,downMove; upMove=(double)(high-previousHigh); downMove=(double)(previousLow-low); if((upMove<0&&downMove<0)||(upMove==downMove)) {plusMovement.Value(index, 0); minusMovement.Value(index, 0);}
				else if(upMove>downMove) {plusMovement.Value(index, upMove); minusMovement.Value(index, 0);} else if(upMove<downMove) {plusMovement.Value(index, 0); minusMovement.Value(index, downMove);}
			} smoothedPlus=factory.WellesWilderSmoothing(plusMovement, period, StringResources.StringLookup.P3oGDq1uTd(25182));  smoothedMinus=factory.WellesWilderSmoothing(minusMovement, period, StringResources.StringLookup.P3oGDq1uTd(25198)); index=2; for(; index!=count+1;++index) {plusIndicator.Value(index, System.Math.Floor(100.0*smoothedPlus.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25182),  index)/smoothedRange.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25120),  index))); minusIndicator.Value(index, System.Math.Floor(100.0*smoothedMinus.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25198),  index)/smoothedRange.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25120),  index)));} directionalIndex= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25214)); index=2; for(; index!=count+1;++index){double  difference= System.Math.Abs(plusIndicator.ValueEx(index)-minusIndicator.ValueEx(index)); double  sum= plusIndicator.ValueEx(index)+minusIndicator.ValueEx(index); if((difference>0)&&(sum>0))directionalIndex.Value(index, System.Math.Floor(100.0*(difference/sum)));} adxSeries= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25222)); adxTable.AddColumn(adxSeries); index=period+1; for(; index!=count+1;++index) {double  adx= System.Math.Floor((adxTable.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25222),  index-1)*(period-1)+directionalIndex.ValueEx(index))/period+0.5);  adxTable.Value( StringResources.StringLookup.P3oGDq1uTd(25222),  index, adx);} adxrSeries= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25232)); index=period+1; for(; index!=count+1;++index)adxrSeries.Value(index, System.Math.Floor((adxTable.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25222),  index)+adxTable.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25222),  index-1))/2.0+0.5)); cursor.MoveFirst(); result.AddColumn(adxTable.GetColumn( StringResources.StringLookup.P3oGDq1uTd(25222))); result.AddColumn(adxrSeries); result.AddColumn(directionalIndex); result.AddColumn(smoothedRange.GetColumn( StringResources.StringLookup.P3oGDq1uTd(25120))); result.AddColumn(minusIndicator); result.AddColumn(plusIndicator); adxTable.RemoveColumn( StringResources.StringLookup.P3oGDq1uTd(25222)); adxTable.RemoveColumn( StringResources.StringLookup.P3oGDq1uTd(25244)); smoothedRange.RemoveColumn( StringResources.StringLookup.P3oGDq1uTd(25120)); return  result;
		}
		/// <summary>
		/// Asks for the same column name that CalculateTrendStrength reads back.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateDirectionalMovementDefault(DataTables.MarketDataCursor cursor,  DataTables.DataTable  prices) {
			return CalculateDirectionalMovement(cursor,prices,StringResources.StringLookup.P3oGDq1uTd(25112));
		}
		/// <summary>
		/// Computes true range per row from row 2: the largest of high minus low and the absolute
		/// gaps between the previous bar's value of a third price column and this bar's high and
		/// low.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateDirectionalMovement(DataTables.MarketDataCursor cursor,  DataTables.DataTable  prices,  string  name) {
			 // Starting at 0 drops a null high−low difference, since lifted comparisons with null
			 // are false; the gaps use .Value, which throws InvalidOperationException on null.
			 // High 12, low 10, previous 14 give 2, 2 and 4, so 4 is stored.
			 DataTables.DataTable  result=new  DataTables.DataTable (); int  index; int  count=cursor.RecordCount();  DataTables.DataSeries  series= new   DataTables.DataSeries (count, name); cursor.Position=2; for(index=2; index!=count+1; ++index) {double?  range=prices.Value( StringResources.StringLookup.P3oGDq1uTd(23920),  index)-prices.Value( StringResources.StringLookup.P3oGDq1uTd(23932),  index); double  highGap=System.Math.Abs((prices.Value( StringResources.StringLookup.P3oGDq1uTd(23920),  index)-prices.Value( StringResources.StringLookup.P3oGDq1uTd(24170),  index-1)).Value); double  lowGap=System.Math.Abs((prices.Value( StringResources.StringLookup.P3oGDq1uTd(24170),  index-1)-prices.Value( StringResources.StringLookup.P3oGDq1uTd(23932),  index)).Value); double  trueRange=0; if(range>trueRange) trueRange=range.Value; if(highGap>trueRange) trueRange=highGap; if(lowGap>trueRange) trueRange=lowGap; series.Value(index, trueRange);} series.Name=name; cursor.MoveFirst(); result.AddColumn(series); return  result;
		}
		/// <summary>
		/// Fills rows period+1 onward; earlier rows stay unset and the cursor is not moved.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateAroon(DataTables.MarketDataCursor cursor,  DataTables.DataTable  prices,  int  period) {
			 DataTables.DataTable  result=new  DataTables.DataTable (); int  index; int  count=cursor.RecordCount();  DataTables.DataSeries  aroonUp= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25256)),aroonDown= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(25276)),oscillator= new   DataTables.DataSeries (count, StringResources.StringLookup.P3oGDq1uTd(19034));
			// The window is the current bar plus the period bars before it; the search starts at
			// the current bar, which is kept unless an earlier bar is strictly more extreme.
			for(index=period+1; index!=count+1; ++index) {double?  highest= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23920),  index); double?  lowest= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23932),  index);
				int  highestIndex=index; int  lowestIndex=index; int  lookback; double?  current,other;
				// The low test is negated, so a null on either side also counts as a new low.
				for(lookback=index-period; lookback!=index; ++lookback) {current= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23920),  lookback); other=highest; if(current>other) {highest= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23920),  lookback); highestIndex=lookback;} other=prices.Value( StringResources.StringLookup.P3oGDq1uTd(23932),  lookback); current=lowest; if(!(other>=current)) {lowest= prices.Value( StringResources.StringLookup.P3oGDq1uTd(23932),  lookback); lowestIndex=lookback;}}
				// With period 25 and the high 5 bars back, Aroon up is (25−5)/25×100 = 80; an
				// extreme on the current bar gives 100, one period bars back gives 0.
				aroonUp.Value(index, (period-(double)(index-highestIndex))/period*100.0); aroonDown.Value(index, (period-(double)(index-lowestIndex))/period*100.0); var  target= oscillator; int  position=index; current= aroonUp.Value(index); other=aroonDown.Value(index); target.Value(position, current-other);
			} result.AddColumn(aroonUp); result.AddColumn(aroonDown); result.AddColumn(oscillator);
			return  result;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateIndicator(DataTables.MarketDataCursor cursor,  DataTables.DataSeries  source,  int  period,  JalvaDor.IndicatorType  type) {
			return CalculateNamedIndicator(cursor,source,period,type,StringResources.StringLookup.P3oGDq1uTd(20166));
		}
		/// <summary>
		/// Adds source minus a moving average over passes 2 through period, then divides each row
		/// by period. Only VIDYA changes between passes, taking pass as its length; the other types
		/// repeat one average. With period 3, source 10 over average 8 ends at (2+2)/3 ≈ 1.33.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateNamedIndicator(DataTables.MarketDataCursor cursor,  DataTables.DataSeries  source,  int  period,  JalvaDor.IndicatorType  type,  string  name) {
			 MovingAverages.MovingAverageCalculator  factory=new  MovingAverages.MovingAverageCalculator ();  DataTables.DataTable  result=new  DataTables.DataTable ();  DataTables.DataTable  average=null; int  index; int  pass; int  count=cursor.RecordCount();  DataTables.DataSeries  series= new   DataTables.DataSeries (count, name); for(pass=2; pass!=period+1;++pass) {
				// An unmatched type leaves average null and throws ArgumentNullException.
				switch(type){
				case JalvaDor.IndicatorType.SimpleMovingAverage: average=factory.SimpleMovingAverage( cursor, source, period, StringResources.StringLookup.P3oGDq1uTd(25026));break; case JalvaDor.IndicatorType.ExponentialMovingAverage: average=factory.ExponentialMovingAverage( cursor, source, period, StringResources.StringLookup.P3oGDq1uTd(25026));break; case JalvaDor.IndicatorType.TimeSeriesMovingAverage: average=factory.TimeSeriesMovingAverage( cursor, source, period, StringResources.StringLookup.P3oGDq1uTd(25026));break; case JalvaDor.IndicatorType.TriangularMovingAverage: average=factory.TriangularMovingAverage( cursor, source, period, StringResources.StringLookup.P3oGDq1uTd(25026));break; case JalvaDor.IndicatorType.VariableMovingAverage: average=factory.VariableMovingAverage( cursor, source, period, StringResources.StringLookup.P3oGDq1uTd(25026));break; case JalvaDor.IndicatorType.WeightedMovingAverage: average=factory.WeightedMovingAverage( cursor, source, period, StringResources.StringLookup.P3oGDq1uTd(25026));break; case JalvaDor.IndicatorType.VIDYA: average=factory.Vidya( cursor, source, pass, 0.65, StringResources.StringLookup.P3oGDq1uTd(25026));break;
				} if(average==null) throw new  System.ArgumentNullException(); index=1; for(;index!=count+1; ++index) {double  averageValue= average.ValueEx( StringResources.StringLookup.P3oGDq1uTd(25026),  index); series.Value(index, source.ValueEx(index)-averageValue+series.ValueEx(index));}
			} index=1; for(;index!=count+1; ++index) {var  target= series; int  position=index; double?  value= series.Value(index); double  divisor=period; target.Value(position, value/divisor);}
			result.AddColumn(series);
			return result;
		}
		/// <summary>
		/// Delegates to BuildPatternSignal with a fixed looked-up name.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public  DataTables.DataTable  CalculateDefaultIndicator(DataTables.MarketDataCursor cursor,  DataTables.DataTable  prices,  int  period) {
			return BuildPatternSignal(cursor,prices,period,StringResources.StringLookup.P3oGDq1uTd(19468));
		}
}
}
