/*
 * Classifies a chart point as a plain point, gap, extended time, null point or interpolation.
 */
using System.Xml.Serialization;

namespace JalvaDor
{
    public enum ChartPointType
    {
        Point,
        Gap,
        ExtendedTime,
        NullPoint,
        Interpolation
    }
}
