/*
 * Builds the info-panel rows for one chart panel by walking its series collection and wrapping
 * each series that passes the filter in a SeriesCandlesInfoPanelItem. ChartPanel must be set
 * before the items are enumerated. VarietyInfo and IsSuperposition decide which series pass. When
 * VarietyInfo is null, every series is yielded without a last-price reference. Series whose
 * FullName is in PriceSeriesNames are paired with the panel's last-price series, which
 * IsLastPriceSeries finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;

namespace JalvaDor
{
	public class CandlesInfoPanelPanelAble : CandlesInfoPanelItemsContainer
	{
		/// <summary>
		/// Filled once by the static constructor with four series full names. A series whose
		/// FullName matches one of them gets a last-price companion.
		/// </summary>
		private static string[] PriceSeriesNames;

		internal ChartPanel ChartPanel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		internal bool IsSuperposition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		internal VarietyInfo VarietyInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public IEnumerable<CandlesInfoPanelItem> CandlesInfoPanelItems
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The filtering runs again on every iteration of the sequence, so changes to the
				// panel's series or to VarietyInfo between iterations change the result.
				foreach (Series series in this.ChartPanel.AllSeriesCollection)
				{
					if (this.VarietyInfo == null)
					{
						yield return new SeriesCandlesInfoPanelItem(null, series);
						continue;
					}
					// Skips series whose superposition flag differs from this container's. A
					// non-superposed series must also match the variety name, with whitespace
					// trimmed on both sides.
					if (series.IsSuperposition != this.IsSuperposition || (!series.IsSuperposition && series.Name.Trim() != this.VarietyInfo.Name.Trim()))
					{
						continue;
					}
					if (series.IsSuperposition)
					{
						// Superposed series are matched by product code. A code that contains a
						// hyphen must appear anywhere in the series name. Otherwise the text
						// before the series name's first hyphen must equal the trimmed code; for
						// example, code "AB" matches series "AB - x", since Split gives "AB ",
						// which trims to "AB".
						if (this.VarietyInfo.ProdCode.Contains('-'))
						{
							if (!series.Name.Contains(this.VarietyInfo.ProdCode.Trim()))
							{
								continue;
							}
						}
						else if (series.Name.Split('-')[0].Trim() != this.VarietyInfo.ProdCode.Trim())
						{
							continue;
						}
					}
					if (PriceSeriesNames.Contains(series.FullName))
					{
						// This lookup runs again for each matching price series. FirstOrDefault
						// gives null when no last-price series exists, and the item then has no
						// reference price.
						Series lastPriceSeries = this.ChartPanel.AllSeriesCollection.FirstOrDefault(this.IsLastPriceSeries);
						yield return new SeriesCandlesInfoPanelItem(lastPriceSeries, series);
					}
					else
					{
						yield return new SeriesCandlesInfoPanelItem(null, series);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CandlesInfoPanelPanelAble()
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static CandlesInfoPanelPanelAble()
		{
		    PriceSeriesNames = new string[] { LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2778), LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(1958), LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2788), LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(2798) };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsLastPriceSeries(Series series)
		{
			// Matches only the second PriceSeriesNames entry, and only when the series holds the
			// same VarietyInfo as this container by the == operator.
			return series.FullName == LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(1958) && series.VarietyInfo == this.VarietyInfo;
		}
	}
}
