using JalvaDor.Research_and_Options;

namespace JalvaDor.CalculatingAlgorithms.MovingAverages
{
    /// <summary>
    /// Factory to create MovingAverage calculating algorithms
    /// </summary>    
    public static class MovingAverageFactory
    {
        /// <summary>
        /// Creates an instance of a calculating algorithm by the passed type
        /// </summary>
        /// <param name="type">Type of the calculating algorithm to create</param>
        /// <param name="periods">Number of periods</param>
        /// <param name="shift">Amount of shift to make in the resultant series</param>
        /// <returns>Returns a <c>JalvaDor.CalculatingAlgorithms.MovingAverages.MovingAverageBase</c> according the type</returns>
        public static MovingAverageBase Create(MovingAverageType type, int periods = 1, double shift = 0.0)
        {
            // Periods and shift are passed through unchanged; any validation belongs to the
            // created type.
            switch (type)
            {
                case MovingAverageType.Simple:
                    return new SimpleMovingAverage(periods, shift);
                case MovingAverageType.Weighted:
                    return new WeightedMovingAverage(periods, shift);
                case MovingAverageType.Damped:
                    return new DampedMovingAverage(periods, shift);
                case MovingAverageType.Exponential:
                    return new ExponentialMovingAverage(periods, shift);
                case MovingAverageType.Triangular:
                    return new TriangularMovingAverage(periods, shift);
                // An unlisted type yields null rather than an exception, so callers must check the
                // result before use.
                default:
                    return null;
            }
        }      
    }
}
