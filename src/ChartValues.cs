/*
 * Names the fields a chart record can carry, grouped as date and time, prices and volumes, totals
 * and real date, settlement, then strike and session indicator.
 */
using JalvaDor.Framework.Extensions;

namespace JalvaDor
{
    public enum ChartValues
    {
        Date,
        Time,

        Open,
        High,
        Low,
        Last,
        Volume,
        Quantity,
        OpenInterest,
        TradedContracts,
        TradeCount,
        EventType,

        TotalTradeCount,
        TradeIntervalID,
        RealDate,
        RealTime,

        Settlement,
        SettlementDate,

        StrikePrice,
        TradingSessionIndicator
    }
}
