namespace JalvaDor
{
    /// <summary>
    /// The explicit values fix each drawing step to a stable number.
    /// </summary>
    public enum DrawWorFlow
    {
        /// <summary>
        /// Paint
        /// </summary>
        Paint = 0,

        /// <summary>
        /// Move
        /// </summary>
        Move = 1,

        /// <summary>
        /// Resize
        /// </summary>
        Resize = 2,
        /// <summary>
        /// Update
        /// </summary>
        Update = 3,
        /// <summary>
        /// A channel's band being dragged
        /// </summary>
        ChannelBandResize = 4
    }
}
