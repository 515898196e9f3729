using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Geometry base class
    /// </summary>
    [Serializable]
    public class GeometryBase : LineStudy, IPosition
    {
        #region Fields

        /// <summary>
        /// Boolean and enum fields are value types, so the inherited memberwise clone copies them
        /// fully and no Clone override is needed here.
        /// </summary>
        private bool extendLeft;
        private bool extendRight;
        /// <summary>
        /// Stored as given; the inherited Clone copies it with no deep copy.
        /// </summary>
        private BarReference barReference;
        /// <summary>
        /// Records where the engine stood when the study was made, so a loaded study can be placed
        /// against that position.
        /// </summary>
        private BasePosition enginePosition;
        private bool visiblePrice;
        private bool visibleReference;
        private bool visiblePercentage;
        private CrossPosition crossPosition;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public GeometryBase()
        {
            // Every geometry study starts with the cross grid at the top right; all other flags
            // start false.
            CrossPosition = CrossPosition.TopRight;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether if the study can be extended to the left side
        /// </summary>
        public bool ExtendLeft
        {
            get { return extendLeft; }
            set { extendLeft = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the study can be extended to the right side
        /// </summary>
        public bool ExtendRight
        {
            get { return extendRight; }
            set { extendRight = value; }
        }

        /// <summary>
        /// Gets or sets the bar reference
        /// </summary>
        public BarReference BarReference
        {
            get { return barReference; }
            set { barReference = value; }
        }

        /// <summary>
        /// Gets or sets an enum representing the position of the engine when the line study was created
        /// </summary>
        public BasePosition EnginePosition
        {
            get { return enginePosition; }
            set { enginePosition = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the price is visible in the scale
        /// </summary>
        public bool VisiblePrice
        {
            get { return visiblePrice; }
            set { visiblePrice = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the reference is visible in the scale
        /// </summary>
        public bool VisibleReference
        {
            get { return visibleReference; }
            set { visibleReference = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the percentage is visible in the scale
        /// </summary>
        public bool VisiblePercentage
        {
            get { return visiblePercentage; }
            set { visiblePercentage = value; }
        }

        /// <summary>
        /// Gets or sets an enum representing the position of the cross help grid
        /// </summary>
        public CrossPosition CrossPosition
        {
            get { return crossPosition; }
            set { crossPosition = value; }
        }

        #endregion
    }
}
