using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Defines the GannFanLine object used in serialization
    /// </summary>
    [Serializable]
    public class GannFanLine : ICloneable
    {
        #region Fields

        private string fractionLabel;
        private double fractionValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public GannFanLine()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fractionLabel">The fraction label</param>
        /// <param name="fractionValue">The fraction value</param>
        public GannFanLine(string fractionLabel, double fractionValue)
        {
            // No checks are made; a null label or a NaN value is stored as given.
            FractionLabel = fractionLabel;
            FractionValue = fractionValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the fraction label
        /// </summary>
        public string FractionLabel
        {
            get { return fractionLabel; }
            set { fractionLabel = value; }
        }

        /// <summary>
        /// Gets or sets the fraction value
        /// </summary>
        public double FractionValue
        {
            get { return fractionValue; }
            set { fractionValue = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Object cloning
        /// </summary>
        /// <returns>The clone object</returns>
        public object Clone()
        {
            // A shallow copy is enough: the label is an immutable string and the value a double,
            // so no field is shared in a mutable way.
            return MemberwiseClone();
        }

        #endregion
    }
}
