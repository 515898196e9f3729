using System;

namespace JalvaDor.Serialization.DataObjects.LineStudies
{
    /// <summary>
    /// Defines the FibonacciChannel line study object used in serialization
    /// </summary>
    [Serializable]
    public class FibonacciChannel : FibonacciBase, IChannel, IPosition
    {
        #region Fields

        private double bandPrice;
        private bool canApplyScale;
        /// <summary>
        /// The level lines have their own colour, thickness, pattern and customised flag, kept
        /// apart from the main line's Stroke.
        /// </summary>
        private string fibonacciStroke;
        private double fibonacciStrokeThickness;
        private LinePattern fibonacciStrokeType;
        /// <summary>
        /// Set once the user picks a level colour, kept apart from IsCustomizedColor, which covers
        /// the main line.
        /// </summary>
        private bool isCustomizedFibonacciColor;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public FibonacciChannel()
        {
            // NaN means no band distance has been set yet, as opposed to a real distance of zero.
            BandPrice = double.NaN;
            // The level lines get a visible default of one unit with a solid pattern, apart from
            // the main stroke settings inherited from the study.
            FibonacciStrokeThickness = 1;
            FibonacciStrokeType = LinePattern.Solid;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the distance in price from start point to end point
        /// </summary>
        public double BandPrice
        {
            get { return bandPrice; }
            set { bandPrice = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the fibonacci channel can modify the scale
        /// </summary>
        public bool CanApplyScale
        {
            get { return canApplyScale; }
            set { canApplyScale = value; }
        }

        /// <summary>
        /// Gets or sets the Fibonacci lines stroke
        /// </summary>
        public string FibonacciStroke
        {
            get { return fibonacciStroke; }
            set { fibonacciStroke = value; }
        }

        /// <summary>
        /// Gets or sets the Fibonacci lines stroke thickness
        /// </summary>
        public double FibonacciStrokeThickness
        {
            get { return fibonacciStrokeThickness; }
            set { fibonacciStrokeThickness = value; }
        }

        /// <summary>
        /// Gets or sets the stroke type
        /// </summary>
        public LinePattern FibonacciStrokeType
        {
            get { return fibonacciStrokeType; }
            set { fibonacciStrokeType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the color has been changed by the user
        /// </summary>
        public bool IsCustomizedFibonacciColor
        {
            get { return isCustomizedFibonacciColor; }
            set { isCustomizedFibonacciColor = value; }
        }

        #endregion
    }
}
