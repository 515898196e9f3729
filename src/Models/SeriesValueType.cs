/*
 * Plain holder for two points, (X1,Y1) and (X2,Y2), with a BrushType.
 */
using System.Windows.Media;

namespace JalvaDor.Models
{
    public class SeriesValueType
    {
        public double X1;
        public double Y1;
        public double X2;
        public double Y2;
        public BrushType Brush;
    }
}
