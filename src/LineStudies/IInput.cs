namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Marks the drawings the user types into: texts and symbols.
    /// </summary>
    public interface IInput
    {
    }
}
