/*
 * Holds a scale's Min and Max, both kept in a BindableBoundable<double>.
 */
using JalvaDor.Framework;

namespace JalvaDor.Scale
{
    public struct ScaleBound
    {
        public double Min
        {
            get
            {
                return bound.Min;
            }
            set
            {
                bound.Min = value;
            }
        }
        public double Max
        {
            get
            {
                return bound.Max;
            }
            set
            {
                bound.Max = value;
            }
        }

        /// <summary>
        /// Backing store that both properties read and write through.
        /// </summary>
        private BindableBoundable<double> bound;
    }
}
