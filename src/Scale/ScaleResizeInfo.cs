namespace JalvaDor.Scale
{
    /// <summary>
    /// Internal class to store resizing information
    /// </summary>
    internal sealed class ScaleResizeInfo
    {
        #region Fields

        private Direction keyboardDirection;
        /// <summary>
        /// All vertical positions live in one nested holder so the public properties below only
        /// forward to it; the instance is created once and never replaced.
        /// </summary>
        private ResizePositions positions = new ResizePositions();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ScaleResizeInfo()
        {
            // NaN marks every position as not yet captured, so arithmetic on them before a resize
            // starts gives NaN rather than a plausible but wrong zero.
            InitialY = double.NaN;
            LastY = double.NaN;
            MaxStartResize = double.NaN;
            MinStartResize = double.NaN;
            Y = double.NaN;
            // None means the resize was not started from the keyboard; a keyboard resize sets a
            // direction here.
            KeyboardDirection = Direction.None;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the direction initialized by keyboard
        /// </summary>
        public Direction KeyboardDirection
        {
            get { return keyboardDirection; }
            set { keyboardDirection = value; }
        }

        /// <summary>
        /// Gets or sets the last Y position detected with mouse or keyboard
        /// </summary>
        public double LastY
        {
            get { return positions.LastY; }
            set { positions.LastY = value; }
        }

        /// <summary>
        /// Gets or sets the Y position when the resize starts
        /// </summary>
        public double InitialY
        {
            get { return positions.InitialY; }
            set { positions.InitialY = value; }
        }

        /// <summary>
        /// Gets or sets the min start resize allowed
        /// </summary>
        public double MinStartResize
        {
            get { return positions.MinStartResize; }
            set { positions.MinStartResize = value; }
        }

        /// <summary>
        /// Gets or sets the max start resize allowed
        /// </summary>
        public double MaxStartResize
        {
            get { return positions.MaxStartResize; }
            set { positions.MaxStartResize = value; }
        }

        /// <summary>
        /// Gets or sets the current Y position
        /// </summary>
        public double Y
        {
            get { return positions.Y; }
            set { positions.Y = value; }
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Holds the vertical positions used while resizing
        /// </summary>
        private sealed class ResizePositions
        {
            /// <summary>
            /// Plain fields, read and written only through the forwarding properties of the outer
            /// class.
            /// </summary>
            internal double LastY;
            internal double InitialY;
            internal double MinStartResize;
            internal double MaxStartResize;
            internal double Y;
        }

        #endregion
    }
}
