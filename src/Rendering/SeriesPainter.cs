namespace Rendering
{
	using JalvaDor;
	
	class SeriesPainter
	{
		internal Series series;
		
		/// <summary>
		/// Keeps the given series for drawing.
		/// </summary>
		public SeriesPainter(Series target)
		{
			series = target;
		}

        /// <summary>
        /// Replaces the series being drawn with the given one.
        /// </summary>
        internal void SetSeries(Series target)
        {
            series = target;
        }
	}
}
