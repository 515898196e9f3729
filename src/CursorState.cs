namespace JalvaDor
{
    /// <summary>
    /// The chart's cursor states that <see cref="CursorConverter"/> maps to cursors.
    /// </summary>
    public enum CursorState
    {
        None,
        Delete
    }
}
