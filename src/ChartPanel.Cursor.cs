namespace JalvaDor
{
    /// <summary>
    /// The pointer over the panel.
    /// </summary>
    public partial class ChartPanel
    {
        /// <summary>
        /// Lets the pointer leave the panel again after a tool kept it inside.
        /// </summary>
        public void ReleaseClipCursor()
        {
            CursorClipping.ClearClip();
        }
    }
}
