/*
 * Snaps a line study's two endpoint prices onto the price bars at their times while the study is
 * being updated. Update skips locked studies and any draw action other than Update. With both
 * points valid, it passes each point to GetMagneticPrice, which reads high, low and close from the
 * main symbol's series on the main panel, or from the panel's main indicator elsewhere. Otherwise
 * it can show one notification through the panel's dispatcher, guarded by _hasPendingMessage, and
 * then resets the bar reference to Normal.
 */
using System;

namespace JalvaDor
{
	public class MagneticPosition : BasePosition
    {
        /// <summary>
        /// Stops a second message box from opening while one is still showing.
        /// </summary>
        private bool _hasPendingMessage;

	    private ChartPanel Panel		{	get { return _lineStudy.Panel;	}	}
		private StockChartX Chart		{	get { return _lineStudy.Chart;	}	}

		public MagneticPosition(LineStudies.LineStudy lineStudy) : base( lineStudy )
		{
		}

		public override void Move() { }

		public override void Resize() { }
		
		public override void Update()
		{
		    if( _lineStudy.IsLocked )
		    {
                return;
		    }

			if( _lineStudy.DrawAction != DrawWorFlow.Update )
		    {
                return;
		    }

		    if( _lineStudy.StartPoint.IsValidPoint && _lineStudy.EndPoint.IsValidPoint )
		    {
                _lineStudy.StartPoint.YPrice = GetMagneticPrice( _lineStudy.StartPoint.XDateTime, _lineStudy.StartPoint.YPrice );
		        _lineStudy.EndPoint.YPrice = GetMagneticPrice( _lineStudy.EndPoint.XDateTime, _lineStudy.EndPoint.YPrice );
		        return;
		    }

		    if( _lineStudy.Chart.ShowUserNotification )
		    {
		        if( !_hasPendingMessage )
		        {
                    // Set first: Invoke is synchronous, blocks until the message box closes, and
                    // ShowMessage clears it then.
                    _hasPendingMessage = true;
                    Panel.Dispatcher.Invoke(ShowMessage);
		        }
		    }
		    ((IPosition)_lineStudy).BarReference = BarReference.Normal;
		}
		
		/// <summary>
		/// At or above the high it snaps to the high, at or below the low to the low, and in
		/// between to the close; with high 10 and low 8, a price of 11 gives 10 and 9 gives the
		/// close. If there is no bar at that time, the price is kept.
		/// </summary>
		public double GetMagneticPrice( DateTime xDateTime, double yPrice )
		{
		    double selectedPrice = yPrice;
		    double highPrice = GetPriceBySeriesOHLC( xDateTime, yPrice, SeriesTypeOHLC.High );
		    double lowPrice = GetPriceBySeriesOHLC( xDateTime, yPrice, SeriesTypeOHLC.Low );
            if( highPrice == double.MinValue || lowPrice == double.MinValue )
            {
                return selectedPrice;
            }
		    
            if( yPrice >= highPrice )
            {
                selectedPrice = highPrice;
            }
            else if( yPrice <= lowPrice )
            {
                selectedPrice = lowPrice;
            }
            else
            {
                selectedPrice = GetPriceBySeriesOHLC( xDateTime, yPrice, SeriesTypeOHLC.Close );
            }

            if( !Parse.IsValid( selectedPrice ) )
		    {
		        selectedPrice = yPrice;
		    }
		    return selectedPrice;
		}

		private double GetPriceBySeriesOHLC( DateTime xDateTime, double defaultYPrice, SeriesTypeOHLC seriesType )
		{
		    object seriesObject = null;
            if( Panel.IsMain )
		    {
		        seriesObject = Chart.GetSeries( Chart.MainSymbol, seriesType );
		    }
		    else
		    {
                seriesObject = Panel.GetMainIndicator();
		    }
		    
            // A missing or empty series returns the caller's price, so high and low both equal
            // yPrice and GetMagneticPrice keeps that price.
            if( !( seriesObject is Series ) || (seriesObject as Series ).RecordCount <= 0 )
            {
                Logger.WriteEntry( new NullReferenceException("seriesObject should not be null"));
                return defaultYPrice;
            }

		    double? priceOnSeries = ( seriesObject as Series ).GetValueByTimeStamp( xDateTime, true );
		    if( priceOnSeries != null )
		    {
		        return priceOnSeries.Value;
		    }
		    // double.MinValue marks "no value at this timestamp", which GetMagneticPrice checks
		    // before comparing.
		    return double.MinValue;
		}

	    private void ShowMessage()
	    {
            // Uses the bar reference's text with underscores turned into spaces.
            string barReference = ((IPosition)_lineStudy).BarReference.ToStringCulture().Replace( "_", " " );
            System.Windows.MessageBox.Show( string.Format( CultureResource.MSG_GAP_BAR_REFERENCE, barReference ), CultureResource.TITLE_GAP_BAR_REFERENCE );
            ((IPosition)_lineStudy).BarReference = BarReference.Normal;
            _hasPendingMessage = false;
	    }
        
	}
}
