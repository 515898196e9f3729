namespace JalvaDor
{
    /// <summary>
    /// Values follow declaration order, with Unknown last.
    /// </summary>
    public enum SeriesTypeOHLC
    {
        Open,
        High,
        Low,
        Close,
        Volume,
        OpenInterest,
        Quantity,
        TradeCount,
        TradedContracts,
        TypicalPrice,
        WeightedClose,
        Unknown
    }
}
