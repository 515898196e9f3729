using System.Windows.Shapes;

namespace JalvaDor.PaintObjects
{
    public static class AxesHelper
    {
        /// <summary>
        /// How far a label keeps from the line it stands on, as the Fibonacci shapes keep theirs.
        /// </summary>
        public static double GetCenterOffset(Shape shape)
        {
            return shape.GetShapeHeight();
        }
    }
}
