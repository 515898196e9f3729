/*
 * Serializable pair of a DateTime and a price that marks one chart point, with a Clone that yields
 * an independent copy.
 */
using System;
using System.Xml.Serialization;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public partial class ChartPoint : System.ICloneable
    {
        #region Fields
        
        private DateTime xDateTime;
        private double yPrice;

        #endregion


        #region Properties

        public DateTime XDateTime
        {
            get { return xDateTime; }
            set { xDateTime = value; }
        }

        public double YPrice
        {
            get { return yPrice; }
            set { yPrice = value; }
        }

        #endregion


        #region Constructors
        
        /// <summary>
        /// Leaves XDateTime at DateTime.MinValue and YPrice at 0.
        /// </summary>
        public ChartPoint()
        {
        }

        public ChartPoint(DateTime xDateTime, double yPrice)
        {
            // Rebuilding the date from its Ticks keeps the same instant value but resets
            // DateTime.Kind to Unspecified.
            this.XDateTime = new DateTime(xDateTime.Ticks);
            this.YPrice = yPrice;
        }

        #endregion


        #region Methods

        #region Public Methods

        /// <summary>
        /// Cloning ChartPoint instance
        /// </summary>
        /// <returns>object</returns>
        public object Clone()
        {
        	var instance = MemberwiseClone() as ChartPoint;
        	// The memberwise copy is followed by the same Ticks rebuild as the constructor, so a
        	// clone's Kind is also Unspecified.
        	instance.XDateTime = new DateTime(XDateTime.Ticks);
            return instance;
        }
        #endregion

        #endregion
    }
}
