using JalvaDor.CalculatingAlgorithms.MovingAverages;

namespace JalvaDor
{
    /// <summary>
    /// Holder of hidden nested types, named only by their users.
    /// </summary>
    internal static class AsyncExtensions
    {
        /// <summary>
        /// The moving average of a study and the source and shift it was last calculated with.
        /// </summary>
        internal struct MovingAverageState
        {
            internal MovingAverageBase Average;
            internal SeriesTypeOHLC SourceSeriesType;
            internal double Shift;
        }
    }
}
