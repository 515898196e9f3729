namespace JalvaDor.ModelObjects
{
    /// <summary>
    /// The values of a <see cref="ZoomStack"/>.
    /// </summary>
    internal sealed class ZoomConfiguration
    {
        internal int IntervalWidth;
        internal int LastVisibleRecord;
    }
}
