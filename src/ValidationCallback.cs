namespace JalvaDor
{
    /// <summary>
    /// A rule on an indicator parameter in a configuration: whether its value is valid, or whether
    /// it is shown.
    /// </summary>
    public delegate bool ValidationCallback(IndicatorConfig config, IndicatorParameter parameter);
}
