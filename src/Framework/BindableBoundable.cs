namespace JalvaDor.Framework
{
    /// <summary>
    /// A lower and an upper bound held together; a value type, so a default one is ready to set.
    /// </summary>
    public struct BindableBoundable<T>
    {
        public T Min { get; set; }

        public T Max { get; set; }
    }
}
