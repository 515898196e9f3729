/*
 * One info-panel row for a chart series. Caption falls back to the series title, and Value formats
 * the series value at the record under the mouse. Value also recolors ForeColor by comparing that
 * value with a reference value. An explicit Caption or Value set through the setter overrides the
 * computed text while it is non-empty. ForeColor starts as the theme's info-panel foreground and
 * keeps the last up or down brush until another comparison or the setter changes it.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor
{
	public class SeriesCandlesInfoPanelItem : CandlesInfoPanelItem
	{
		private readonly Series _series;

		/// <summary>
		/// Optional. When set, its record just before the one under the mouse is the reference for
		/// up/down coloring, taking priority over the panel's Y-axis color settings.
		/// </summary>
		private readonly Series _lastPriceSeries;

		private string _caption;

		private string _value;

		private Brush _foreColor;

		public Series Series
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._series;
			}
		}

		public Series LastPriceSeries
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._lastPriceSeries;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SeriesCandlesInfoPanelItem(Series lastPriceSeries, Series series)
		{
			this._lastPriceSeries = lastPriceSeries;
			this._series = series;
			// Reads series.Panel here, so the series passed in must not be null.
			this._foreColor = series.Panel.GetTheme().InfoPanelValuesForeground;
		}

		public override string Caption
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return String.IsNullOrEmpty(this._caption) ? this.Series.Title : this._caption;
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
				// The mouse index is relative to the first visible record. It is rejected when
				// negative or not below LastVisibleRecord, then shifted by VisibleStartIndex; for
				// example, mouse index 3 with VisibleStartIndex 100 reads record 103, as long as
				// 103 does not exceed LastVisibleRecord.
				int num = (int)this.ChartInfoPanel.GetMouseOverRecordIndex();
				if (num < 0 || num >= this.ChartInfoPanel._chartX.LastVisibleRecord)
				{
					return null;
				}
				num += this.ChartInfoPanel._chartX.VisibleStartIndex;
				if (num > this.ChartInfoPanel._chartX.LastVisibleRecord)
				{
					return null;
				}
				double? recordValue = this.Series[num].Value;
				// Later steps override earlier ones when choosing the reference: first the base
				// series at the host's visible start index, then a fixed panel value, then the
				// previous last-price record when a record exists before num.
				double? value = default(double?);
				if (this.Series.ChartPanel.YAxisColorsBaseOnSeries != null && this.Series.ChartPanel.YAxisColorsBaseOnSeries.Length > 0)
				{
					value = this.Series.ChartPanel.YAxisColorsBaseOnSeries[this.Series.ChartPanel.Host.VisibleStartIndex].Value;
				}
				if (this.Series.ChartPanel.YAxisColorsBaseOnValue != null)
				{
					value = this.Series.ChartPanel.YAxisColorsBaseOnValue;
				}
				if (this.LastPriceSeries != null && num > 0)
				{
					value = this.LastPriceSeries[num - 1].Value;
				}
				// Volume charts, missing values and equal values all leave the current color
				// unchanged.
				if (recordValue != null && this.Series.SeriesType != SeriesTypeEnum.stVolumeChart && value != null)
				{
					if (recordValue > value)
					{
						this._foreColor = this.ChartInfoPanel._chartX.UpBrush;
					}
					else if (recordValue < value)
					{
						this._foreColor = this.ChartInfoPanel._chartX.DownBrush;
					}
				}
				if (this.Series.IsSuperposition)
				{
					// Superposed series first build their format string from a resource pattern
					// and the series' Pricesion, then format the value with it. Other series use
					// the panel's Y-value format.
					string text = String.Format(LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2808), this.Series.Pricesion);
					double? num2 = recordValue;
					return (num2 != null) ? String.Format(text, num2.Value) : null;
				}
				double? num3 = recordValue;
				return (num3 != null) ? String.Format(this.Series.ChartPanel.FormatYValueString, num3.Value) : null;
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
	}
}
