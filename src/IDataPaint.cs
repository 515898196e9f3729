namespace JalvaDor
{
    /// <summary>
    /// Read access for painting a series. GetPoint's return value tells a valid point from a gap.
    /// </summary>
    public interface IDataPaint
    {
        #region New Interface
        /// <summary>
		/// Gets the first valid point.
		/// </summary>
		ChartDataPoint FirstValidPoint { get; }

		/// <summary>
		/// Gets the last valid point.
		/// </summary>
		ChartDataPoint LastValidPoint { get; }

		/// <summary>
		/// Get point at given index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="date"></param>
		/// <param name="value"></param>
		/// <returns>True if point is valid</returns>
		bool GetPoint(int index, out System.DateTime date, out double value);

        /// <summary>
        /// Fills in interpolated points that GetMinMaxInterpolation can then include.
        /// </summary>
        void InterpolatePoints();

	    /// <summary>
		/// Get minimum and maximum value.
		/// </summary>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		/// <returns></returns>
		bool GetMinMaxInterpolation(ref double minValue, ref double maxValue);
        #endregion

        void Reset();

    }
}
