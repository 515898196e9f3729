using System.Windows;

namespace JalvaDor.PriceStyles
{
    /// <summary>
    /// A point of a shape outline; IsBeginFigure marks where a new figure starts.
    /// </summary>
    internal struct FigurePoint
    {
        #region Fields

        private Point _point;
        private bool _isBeginFigure;

        #endregion


        #region Properties

        public Point Point
        {
            get { return _point; }
            set { _point = value; }
        }

        public bool IsBeginFigure
        {
            get { return _isBeginFigure; }
            set { _isBeginFigure = value; }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Constructs the point of the shape outline object.
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        /// <param name="isBeginFigure">Indicates whether this is the first point of the shape.</param>
        public FigurePoint(double x, double y, bool isBeginFigure = false)
        {
            // isBeginFigure defaults to false, so only the explicitly marked point opens a figure.
            _point = new Point(x, y);
            _isBeginFigure = isBeginFigure;
        }

        #endregion
    }
}
