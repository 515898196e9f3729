/*
 * Names four corners, four edge midpoints and a MoveAll option.
 */
namespace JalvaDor
{
    public enum Corner
    {
        MoveAll,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        TopCenter,
        BottomCenter,
        MiddleLeft,
        MiddleRight
    }
}
