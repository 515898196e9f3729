/*
 * Holds a serializable position with two vertical factors, FactorY1 and FactorY2, both doubles
 * that are zero until set. It adds them to the empty BasePosition and carries no horizontal data.
 */
using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Represents an object for serializing proportional position
    /// </summary>
    [Serializable]
    public class ProportionalPosition : BasePosition
    {
        #region Fields
        private double _factorY1;
        private double _factorY2;
        #endregion


        #region Properties
        public double FactorY1
        {
            get => _factorY1;
            set => _factorY1 = value;
        }

        public double FactorY2
        {
            get => _factorY2;
            set => _factorY2 = value;
        }
        #endregion
    }
}
