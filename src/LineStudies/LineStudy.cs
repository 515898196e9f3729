using System.Windows;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// A drawing on a chart panel. Each kind moves its own shape and points (<see cref="Move"/>);
    /// the arrow keys nudge the selected one a pixel at a time.
    /// </summary>
    public abstract partial class LineStudy
    {
        internal abstract void Move(Vector drag);

        public void MoveXPixel(ChartPanel.MoveDirectionEnum direction)
        {
            Move(new Vector(direction == ChartPanel.MoveDirectionEnum.Left ? -1 : 1, 0));
        }

        public void MoveYPixel(ChartPanel.MoveDirectionEnum direction)
        {
            Move(new Vector(0, direction == ChartPanel.MoveDirectionEnum.Up ? -1 : 1));
        }
    }
}
