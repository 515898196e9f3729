/*
 * Holds one bar of market data for a date: open, high, low and close prices, volume, trade counts
 * and settlement. Six values (Date, Close, Open, Quantity, TradePeriodID and Settlement) live in a
 * private TickInformation object, and the rest are auto-properties on the tick itself. A tick
 * counts as empty while its DataType is Unknown, which is the state both constructors leave it in.
 * Clone builds an independent copy with its own TickInformation.
 */
using System;
using System.Linq;

namespace JalvaDor
{
    public class Tick : ITick, ICloneable
    {
        /// <summary>
        /// Backing field for Empty, null until Empty is first read.
        /// </summary>
        private static ITick _empty = null;

        #region ITick Members

        public DateTime Date
        {
            get
            {
                return _tickInformation.Date;
            }
            set
            {
                _tickInformation.Date = value;
            }
        }

        public double Close
        {
            get
            {
                return _tickInformation.Close;
            }
            set
            {
                _tickInformation.Close = value;
            }
        }

        public double High { get; set; }

        public double Low { get; set; }

        public double Open
        {
            get
            {
                return _tickInformation.Open;
            }
            set
            {
                _tickInformation.Open = value;
            }
        }

        public double Quantity
        {
            get
            {
                return _tickInformation.Quantity;
            }
            set
            {
                _tickInformation.Quantity = value;
            }
        }

        public double Volume { get; set; }

        public long TradeCount { get; set; }

        public double OpenInterest { get; set; }

        public double TradeContracts { get; set; }

        /// <summary>
        /// True for any tick whose DataType is still Unknown, including one built by the
        /// ten-argument constructor until a caller assigns DataType.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return DataType == SeriesDataType.Unknown;
            }
        }

        /// <summary>
        /// Created on first access, and the same instance is returned on every later read; IsEmpty
        /// is true for it because the parameterless constructor leaves DataType Unknown.
        /// </summary>
        public static ITick Empty
        {
            get
            {
                if (_empty == null)
                {
                    _empty = new Tick();
                }

                return _empty;
            }
        }

        public SeriesDataType DataType { get; set; }

        public long TotalTradeCount { get; set; }

        public string TradePeriodID
        {
            get
            {
                return _tickInformation.TradePeriodID;
            }
            set
            {
                _tickInformation.TradePeriodID = value;
            }
        }

        /// <summary>
        /// False for a null or empty ID, and for any ID containing the text returned by
        /// MainPanelTabsUpdater.Test with these arguments.
        /// </summary>
        public bool HasValidTradePeriodID
        {
            get
            {
                return !string.IsNullOrEmpty(TradePeriodID) && !TradePeriodID.Contains(MainPanelTabsUpdater.Test(31, 17, 2060749258));
            }
        }

        public double Settlement
        {
            get
            {
                return _tickInformation.Settlement;
            }
            set
            {
                _tickInformation.Settlement = value;
            }
        }

        public DateTime ReferenceDate { get; set; }

        #endregion

        /// <summary>
        /// This initializer runs before either constructor body, so the setters called there never
        /// reach a null TickInformation.
        /// </summary>
        private TickInformation _tickInformation = new TickInformation();

        /// <summary>
        /// Sets every property except TradeContracts, which keeps its default of zero.
        /// </summary>
        public Tick()
        {
            Date = DateTime.MinValue;
            ReferenceDate = DateTime.MinValue;
            Close = 0;
            High = 0;
            Low = 0;
            Open = 0;
            Quantity = 0;
            Volume = 0;
            TradeCount = 0;
            OpenInterest = 0;
            DataType = SeriesDataType.Unknown;
            TotalTradeCount = 0;
            TradePeriodID = string.Empty;
            Settlement = 0.0;
        }

        /// <summary>
        /// Chains to the parameterless constructor for defaults, so DataType stays Unknown,
        /// TotalTradeCount stays zero and TradePeriodID stays empty.
        /// </summary>
        public Tick(DateTime date, double close, double high, double low, double open, double qtt, double vtt, double neg, double cab, double settlement)
            : this()
        {
            Date = date;
            // Copies only the tick count, so the Kind of date is not carried over and
            // ReferenceDate always has Unspecified Kind.
            ReferenceDate = new DateTime(date.Ticks);
            Close = close;
            High = high;
            Low = low;
            Open = open;
            Quantity = qtt;
            Volume = vtt;
            // The cast truncates toward zero, so a neg of 12.9 gives a TradeCount of 12.
            TradeCount = (long)neg;
            OpenInterest = cab;
            Settlement = settlement;
        }

        #region ICloneable Members

        public object Clone()
        {
            // A fresh Tick gets its own TickInformation, so later edits to the clone never reach
            // this instance.
            ITick clone = new Tick();

            // Rebuilt from ticks, so the clone's dates have Unspecified Kind whatever the source's
            // Kind was.
            DateTime date = Date;
            (clone as Tick).Date = new DateTime(date.Ticks);

            DateTime refDate = ReferenceDate;
            (clone as Tick).ReferenceDate = new DateTime(refDate.Ticks);

            clone.Open = Open;
            clone.High = High;
            clone.Low = Low;
            clone.Close = Close;
            clone.DataType = DataType;
            clone.OpenInterest = OpenInterest;
            clone.Quantity = Quantity;
            (clone as Tick).TotalTradeCount = TotalTradeCount;
            clone.TradeContracts = TradeContracts;
            clone.TradeCount = TradeCount;
            (clone as Tick).TradePeriodID = TradePeriodID;
            clone.Volume = Volume;
            clone.Settlement = Settlement;

            return (clone as Tick);
        }

        #endregion

        public override string ToString()
        {
            try
            {
                // Formats fifteen values, in the order listed, into the pattern returned by
                // SymbolView.Test; the index placeholders in that pattern decide which ones
                // appear.
                return string.Format(SymbolView.Test(0, 2, 1966227315),
                        Date, Open, High, Low, Close,
                        DataType, OpenInterest, Quantity, TotalTradeCount,
                        TradeContracts, TradeCount, TradePeriodID, Volume, Settlement, ReferenceDate);
            }
            catch
            {
                // Any exception thrown while formatting gives an empty string instead of
                // propagating.
                return string.Empty;
            }
        }
    }
}
