namespace JalvaDor
{
    /// <summary>
    /// The kind of a price scale, which picks the panel's scale engine (ChartPanel.ScaleEngine).
    /// </summary>
    public enum ScalingTypeEnum
    {
        Linear,
        Logarithmic,
        PositiveLogarithmic
    }
}
