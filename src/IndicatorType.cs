namespace JalvaDor
{
    /// <summary>
    /// The moving-average kinds are values 0 to 7.
    /// </summary>
    public enum IndicatorType
    {
        SimpleMovingAverage,
        ExponentialMovingAverage,
        TimeSeriesMovingAverage,
        TriangularMovingAverage,
        VariableMovingAverage,
        WeightedMovingAverage,
        VIDYA,
        WellesWilderSmoothing,
        ARBR,
        AdditionalSymbol,
        BBI,
        BIAS,
        BOLLFS,
        DMA,
        DPO,
        DirectionalIndex,
        DirectionalMoviment,
        ElderForceIndex,
        HiLoActivator,
        IQFormula,
        KDJ,
        KDJFS,
        Line,
        MACDFS,
        MACDHistogramFS,
        MTM,
        Momentum,
        ParabolicSAR,
        QFormula,
        RelativeStrengthIndex,
        RelativeVolatilityIndex,
        Spread,
        Spreads,
        ZigZag,
        Unknown,
    }
}
