using System;
using System.Windows;

namespace JalvaDor.LineStudies
{
	/// <summary>
	/// Defines the nearest coordinates close to mouse click.
	/// </summary>
	public partial class ChartVirtualPoint
	{
		private ChartPanel _panel;
		private DateTime _timeStamp;
		private StockChartX _chart;
		private int _recordCount;

		/// <summary>
		/// A null panel leaves the chart unset, and a later GetVirtualXPixel call would then fail
		/// on the null chart.
		/// </summary>
		public ChartVirtualPoint(ChartPanel panel)
		{
			_timeStamp = DateTime.MinValue;

			if (panel == null)
				return;

			_panel = panel;
			_chart = _panel.Chart;
		}

		/// <summary>
		/// Get the virtual point.
		/// </summary>
		/// <param name="xDatetime">The date time which is the parent for xPixel. Most of the time, it is the timestamp.</param>
		public double GetVirtualXPixel(DateTime xDatetime)
		{
			DateTime timeStamp = _chart.FirstTimeStamp;

			//recalculate the record count when the first timestamp changed or nothing is cached
			if (timeStamp != _timeStamp || _recordCount == 0)
			{
				// The cache is keyed only on the chart's first timestamp, so passing a different
				// xDatetime without a Reset returns the previous position.
				_recordCount = _chart.GetTotalRecordsUntilPastDateTime(xDatetime);
				_timeStamp = timeStamp;
			}

			return _panel.GetXPixelExact(_recordCount, true);
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			_timeStamp = DateTime.MinValue;
			_recordCount = 0;
		}
	}
}
