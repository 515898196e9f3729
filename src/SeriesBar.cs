/*
 * Holds one price bar or tick as mutable fields: date, open, high, low, close, volume and trade
 * counters, open interest, settlement and a trade period ID. A bar starts blank through Reset or
 * is copied from another ITick, after which Check derives TypicalPrice and WeightedClose from
 * High, Low and Close. Clone copies all stored fields into a new instance, and IsEmpty reports a
 * bar whose DataType is still Unknown, as in a freshly reset bar such as Empty.
 */
using System;

namespace JalvaDor
{
	public class SeriesBar : ISeriesBar, ITick, ICloneable
	{
		/// <summary>
		/// Created lazily on the first read of Empty and then handed to every caller, so all
		/// callers share this one mutable instance.
		/// </summary>
		private static ISeriesBar _empty;

		private DateTime date;

		private double open;

		private double high;

		private double low;

		private double close;

		private SeriesDataType dataType;

		private double openInterest;

		private double quantity;

		private long totalTradeCount;

		private double tradeContracts;

		private long tradeCount;

		private string tradePeriodID;

		private double typicalPrice;

		private double volume;

		private double weightedClose;

		private double totalQuantity;

		private double totalTradeContracts;

		private double totalVolume;

		private double settlement;

		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
			}
		}

		public double Open
		{
			get
			{
				return open;
			}
			set
			{
				open = value;
			}
		}

		public double High
		{
			get
			{
				return high;
			}
			set
			{
				high = value;
			}
		}

		public double Low
		{
			get
			{
				return low;
			}
			set
			{
				low = value;
			}
		}

		public double Close
		{
			get
			{
				return close;
			}
			set
			{
				close = value;
			}
		}

		public double Quantity
		{
			get
			{
				return quantity;
			}
			set
			{
				quantity = value;
			}
		}

		public double Volume
		{
			get
			{
				return volume;
			}
			set
			{
				volume = value;
			}
		}

		public double OpenInterest
		{
			get
			{
				return openInterest;
			}
			set
			{
				openInterest = value;
			}
		}

		public double TradeContracts
		{
			get
			{
				return tradeContracts;
			}
			set
			{
				tradeContracts = value;
			}
		}

		public long TradeCount
		{
			get
			{
				return tradeCount;
			}
			set
			{
				tradeCount = value;
			}
		}

		/// <summary>
		/// Only DataType is consulted, so a bar with prices but an Unknown type still counts as
		/// empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return DataType == SeriesDataType.Unknown;
			}
		}

		public static ISeriesBar Empty
		{
			get
			{
				if (_empty == null)
				{
					_empty = new SeriesBar();
				}
				return _empty;
			}
		}

		public SeriesDataType DataType
		{
			get
			{
				return dataType;
			}
			set
			{
				dataType = value;
			}
		}

		public long TotalTradeCount
		{
			get
			{
				return totalTradeCount;
			}
			set
			{
				totalTradeCount = value;
			}
		}

		public string TradePeriodID
		{
			get
			{
				return tradePeriodID;
			}
			set
			{
				tradePeriodID = value;
			}
		}

		public double TypicalPrice
		{
			get
			{
				return typicalPrice;
			}
			set
			{
				typicalPrice = value;
			}
		}

		public double WeightedClose
		{
			get
			{
				return weightedClose;
			}
			set
			{
				weightedClose = value;
			}
		}

		/// <summary>
		/// False for a null, empty or whitespace-only ID and for exactly "0000" under ordinal
		/// comparison; any other string, such as "0001" or " 0000 ", counts as valid.
		/// </summary>
		public bool HasValidTradePeriodID
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(TradePeriodID))
				{
					return !TradePeriodID.Equals("0000", StringComparison.Ordinal);
				}
				return false;
			}
		}

		public double TotalQuantity
		{
			get
			{
				return totalQuantity;
			}
			set
			{
				totalQuantity = value;
			}
		}

		public double TotalTradeContracts
		{
			get
			{
				return totalTradeContracts;
			}
			set
			{
				totalTradeContracts = value;
			}
		}

		public double TotalVolume
		{
			get
			{
				return totalVolume;
			}
			set
			{
				totalVolume = value;
			}
		}

		public double Settlement
		{
			get
			{
				return settlement;
			}
			set
			{
				settlement = value;
			}
		}

		/// <summary>
		/// Always mirrors Date; there is no separate backing field.
		/// </summary>
		public DateTime ReferenceDate
		{
			get
			{
				return Date;
			}
		}

		/// <summary>
		/// Starts from the Reset values, so DataType is Unknown and the new bar reports IsEmpty.
		/// </summary>
		public SeriesBar()
		{
			Reset();
		}

		public SeriesBar(ITick tick)
		{
			DateTime date = tick.Date;
			// Rebuilding from the tick count keeps the instant but gives the copy a Kind of
			// Unspecified.
			Date = new DateTime(date.Ticks);
			Open = tick.Open;
			High = tick.High;
			Low = tick.Low;
			Close = tick.Close;
			DataType = tick.DataType;
			OpenInterest = tick.OpenInterest;
			Quantity = tick.Quantity;
			TotalTradeCount = tick.TotalTradeCount;
			TradeContracts = tick.TradeContracts;
			TradeCount = tick.TradeCount;
			TradePeriodID = tick.TradePeriodID;
			Volume = tick.Volume;
			Settlement = tick.Settlement;
			// Runs after High, Low and Close are set because it derives TypicalPrice and
			// WeightedClose from them; the source tick's own values for those two are not read.
			Check();
			// A null period ID from the tick becomes the empty string, the same value Reset
			// stores.
			if (TradePeriodID == null)
			{
				TradePeriodID = string.Empty;
			}
		}

		public override string ToString()
		{
			try
			{
				string format = "{0}{1}{1}{2}{1}{3}{1}{4}{1}{5}{1}{6}{1}{7}{1}{8}{1}{9}{10}{1}{11}{1}{12}{1}{13}{1}{14}{1}{15}{1}{16}{1}{17}{1}{18}{1}{19}";
				return string.Format(format, new object[19]
				{
					Date,
					Open,
					High,
					Low,
					Close,
					DataType,
					OpenInterest,
					Quantity,
					TotalTradeCount,
					TradeContracts,
					TradeCount,
					TradePeriodID,
					TypicalPrice,
					Volume,
					WeightedClose,
					TotalQuantity,
					TotalTradeContracts,
					TotalVolume,
					Settlement
				});
			}
			catch
			{
				// Any exception during formatting yields an empty string instead of propagating to
				// the caller.
				return string.Empty;
			}
		}

		/// <summary>
		/// Copies the derived fields as stored rather than calling Check, so the clone keeps the
		/// source's TypicalPrice and WeightedClose even if they were set by hand.
		/// </summary>
		public object Clone()
		{
			SeriesBar seriesBar = new SeriesBar();
			seriesBar.Date = new DateTime(Date.Ticks);
			seriesBar.Open = Open;
			seriesBar.High = High;
			seriesBar.Low = Low;
			seriesBar.Close = Close;
			seriesBar.DataType = DataType;
			seriesBar.OpenInterest = OpenInterest;
			seriesBar.Quantity = Quantity;
			seriesBar.TotalTradeCount = TotalTradeCount;
			seriesBar.TradeContracts = TradeContracts;
			seriesBar.TradeCount = TradeCount;
			seriesBar.TradePeriodID = TradePeriodID;
			seriesBar.TypicalPrice = TypicalPrice;
			seriesBar.Volume = Volume;
			seriesBar.WeightedClose = WeightedClose;
			seriesBar.TotalQuantity = TotalQuantity;
			seriesBar.TotalTradeContracts = TotalTradeContracts;
			seriesBar.TotalVolume = TotalVolume;
			seriesBar.Settlement = Settlement;
			return seriesBar;
		}

		/// <summary>
		/// Example: High 12, Low 8, Close 11 gives TypicalPrice 31 / 3 ≈ 10.33 and WeightedClose 42
		/// / 4 = 10.5. The ITick constructor calls this, so an override runs before a derived
		/// class's constructor body.
		/// </summary>
		public virtual void Check()
		{
			TypicalPrice = (High + Low + Close) / 3.0;
			WeightedClose = (High + Low + Close * 2.0) / 4.0;
		}

		/// <summary>
		/// Date goes to DateTime.MinValue, numbers to zero, TradePeriodID to empty and DataType to
		/// Unknown; Settlement keeps its current value.
		/// </summary>
		public void Reset()
		{
			Date = DateTime.MinValue;
			Open = 0.0;
			High = 0.0;
			Low = 0.0;
			Close = 0.0;
			DataType = SeriesDataType.Unknown;
			OpenInterest = 0.0;
			Quantity = 0.0;
			TotalTradeCount = 0L;
			TradeContracts = 0.0;
			TradeCount = 0L;
			TradePeriodID = string.Empty;
			TypicalPrice = 0.0;
			Volume = 0.0;
			WeightedClose = 0.0;
			TotalQuantity = 0.0;
			TotalTradeContracts = 0.0;
			TotalVolume = 0.0;
		}
	}
}
