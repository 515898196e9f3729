/*
 * Up or down direction, with None set to -1, below both.
 */
namespace JalvaDor
{
    public enum Direction
    {
        None = -1,
        Up = 0,
        Down = 1
    }
}
