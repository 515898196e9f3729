namespace JalvaDor
{
    /// <summary>
    /// Makes the list of the enum values that a parameter allows in a configuration.
    /// </summary>
    public delegate EnumValidationCallback EnumValidationMakerCallback(IndicatorConfig config, IndicatorParameter parameter);
}
