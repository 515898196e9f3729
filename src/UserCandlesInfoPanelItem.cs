/*
 * One info-panel row for a user-supplied extra-data series keyed by timestamp. Caption falls back
 * to the extra data's name. Value looks up the entry whose key is the timestamp of the record
 * under the mouse. For captions listed in ColoredCaptions, a positive value switches ForeColor to
 * the chart's up color and a negative one to the down color, while zero leaves it as it is. An
 * explicit Caption or Value overrides the computed text while it is non-empty.
 */
using System;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using JalvaDor.Data;

namespace JalvaDor
{
	public class UserCandlesInfoPanelItem : CandlesInfoPanelItem
	{
		/// <summary>
		/// Set once by the static constructor to two captions. The first also selects the extra
		/// data's own format string in Value.
		/// </summary>
		private static string[] ColoredCaptions;

		private readonly ExtraDataCollection _extraData;

		private string _caption;

		private string _value;

		private Brush _foreColor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserCandlesInfoPanelItem(StockChartX chartX, ExtraDataCollection extraData)
		{
			this._extraData = extraData;
			// Starts as the chart's default info-panel foreground, until Value recolors it or the
			// setter replaces it.
			this._foreColor = chartX.InfoPanelValuesForeground;
		}

		public override string Caption
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return String.IsNullOrEmpty(this._caption) ? this._extraData.ExtraDataName : this._caption;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._caption = value;
			}
		}

		public override string Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (!String.IsNullOrEmpty(this._value))
				{
					return this._value;
				}
				// The mouse index is relative to the first visible record. After the shift, the
				// record index is turned into a timestamp, because the extra data is keyed by time
				// rather than by index.
				int num = (int)this.ChartInfoPanel.GetMouseOverRecordIndex();
				if (num < 0 || num >= this.ChartInfoPanel._chartX.LastVisibleRecord)
				{
					return null;
				}
				num += this.ChartInfoPanel._chartX.VisibleStartIndex;
				// The absolute index must stay within the visible range.
				if (num >= this.ChartInfoPanel._chartX.LastVisibleRecord)
				{
					return null;
				}
				DateTime? timestampByIndex = this.ChartInfoPanel._chartX.GetTimestampByIndex(num);
				if (!timestampByIndex.HasValue)
				{
					// A record with no timestamp, or a timestamp with no entry in DataCollection,
					// yields null, so gaps show as blank.
					return null;
				}
				double? value = default(double?);
				if (this._extraData.DataCollection.Keys.Contains(timestampByIndex.Value))
				{
					value = this._extraData.DataCollection[timestampByIndex.Value].Value;
				}
				if (value != null && UserCandlesInfoPanelItem.ColoredCaptions.Contains(this.Caption))
				{
					if (value > 0.0)
					{
						// A new SolidColorBrush is created on each read that recolors, rather than
						// being reused.
						this._foreColor = new SolidColorBrush(this.ChartInfoPanel._chartX.UpColor);
					}
					else if (value < 0.0)
					{
						this._foreColor = new SolidColorBrush(this.ChartInfoPanel._chartX.DownColor);
					}
				}
				// Only the first colored caption uses the extra data's FormatValueString. Every
				// other caption uses one fixed resource format.
				if (this.Caption == LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2832))
				{
					double? num2 = value;
					return (num2 != null) ? String.Format(this._extraData.FormatValueString, num2.Value) : null;
				}
				double? num3 = value;
				return (num3 != null) ? String.Format(LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2840), num3.Value) : null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._value = value;
			}
		}

		public override Brush ForeColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._foreColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._foreColor = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static UserCandlesInfoPanelItem()
	    {
	        ColoredCaptions = new string[] { LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2832), LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2856) };
	    }
	}
}
