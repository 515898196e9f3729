using JalvaDor.PaintObjects;

namespace JalvaDor
{
    public class ColorBrushConverter
    {
        /// <summary>
        /// Hidden nested type: the three lines a channel draws.
        /// </summary>
        public class Stock
        {
            public GeometryLine TopLine;
            public GeometryLine BottomLine;
            public GeometryLine CentralLine;
        }
    }
}
