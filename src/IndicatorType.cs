namespace JalvaDor
{
    /// <summary>
    /// The moving-average kinds are values 0 to 7; the others are named after the study classes
    /// (IndicatorUtils.TryGetIndicatorType).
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
        AdditionalSymbol,
        BollingerBandwidth,
        BollingerPercent,
        ChaikinAD,
        ChaikinOscillator,
        ChoppinessIndex,
        DeMarkTDI,
        DIDIIndex,
        DirectionalMoviment,
        DonchianChannel,
        ElderForceIndex,
        ElderRay,
        HiLoActivator,
        MACDHistogramFS,
        Momentum,
        MovingAverage,
        MovingAveragePanel,
        NegativeVolumeIndex,
        ParabolicSAR,
        Performance,
        PositiveVolumeIndex,
        RelativeVolatilityIndex,
        Spread,
        StarcBands,
        T3MovingAverage,
        Trix,
        TrueStrengthIndex,
        VolatilityBands,
        VolatilityHistoric,
        VolatilityStops,
        Volume,
        WilliamsPriceAD,
        ZigZag,
        /// <summary>
        /// Last member; keep new kinds above it so the numbering of existing ones stays put.
        /// </summary>
        Unknown,
    }
}
