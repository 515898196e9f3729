/*
 * Serializable single-point trend line record that adds separate cross positions for price and
 * date, each stored without checks.
 */
using System;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class TrendLineCross : SinglePointBase
    {
        private CrossPosition _crossPricePosition;
        public CrossPosition CrossPricePosition
        {
            get { return _crossPricePosition; }
            set { _crossPricePosition = value; }
        }

        /// <summary>
        /// This value is independent of the price setting.
        /// </summary>
        private CrossPosition _crossDatePosition;
        public CrossPosition CrossDatePosition
        {
            get { return _crossDatePosition; }
            set { _crossDatePosition = value; }
        }
    }
}
