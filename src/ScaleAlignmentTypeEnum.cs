namespace JalvaDor
{
    /// <summary>
    /// The scaling direction a saved chart keeps.
    /// </summary>
    public enum ScaleAlignmentTypeEnum
    {
        Horizontal,
        Vertical
    }
}
