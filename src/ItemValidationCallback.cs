namespace JalvaDor
{
    /// <summary>
    /// Whether <paramref name="item"/>, a key of a table of rules, applies to the parameter in a
    /// configuration.
    /// </summary>
    public delegate bool ItemValidationCallback(IndicatorConfig config, IndicatorParameter parameter, object item);
}
