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
    }
}
