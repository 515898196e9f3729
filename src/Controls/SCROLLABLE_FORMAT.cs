namespace JalvaDor.Controls
{
    /// <summary>
    /// How a zoom area is drawn (<see cref="ZoomArea.SetScrollableMode"/>): while both edges are
    /// being dragged, once its left edge is placed, or not at all.
    /// </summary>
    public enum SCROLLABLE_FORMAT
    {
        NONE,
        LEFT,
        BOTH_LEFT_RIGHT
    }
}
