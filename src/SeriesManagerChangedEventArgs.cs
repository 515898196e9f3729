namespace JalvaDor
{
	using System;

	/// <summary>
	/// Series manager changed event args.
	/// </summary>
	public class SeriesManagerChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets empty instance of <c>SeriesManagerChangedEventArgs</c>. 
		/// </summary>
		public static SeriesManagerChangedEventArgs Empty
		{
			// Created on first read and then reused, so every caller shares one instance; the lazy
			// assignment is not guarded against concurrent first reads.
			get { return _empty ?? (_empty = new SeriesManagerChangedEventArgs()); }
		}

		/// <summary>
		/// Gets or sets old series manager.
		/// </summary>
		public ISeriesManager Old
		{
			get { return _old; }
			private set { _old = value; }
		}

		/// <summary>
		/// Gets or sets new series manager.
		/// </summary>
		public ISeriesManager New
		{
			get { return _new; }
			private set { _new = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesManagerChangedEventArgs"/> class.
		/// </summary>
		public SeriesManagerChangedEventArgs()
		{
			// Both sides point at the same empty manager, so handlers never see null for Old or
			// New.
			Old = new SeriesManagerEmpty();
			New = Old;
		}

        /// <summary>
		/// Initializes a new instance of the <see cref="SeriesManagerChangedEventArgs"/> class.
		/// </summary>
        /// <param name="refOld">The OLD series manager</param>
        /// <param name="refNew">The NEW series manager</param>
        public SeriesManagerChangedEventArgs(ISeriesManager refOld, ISeriesManager refNew)
		{
			// Arguments are stored as given; null is not replaced here.
			Old = refOld;
    		New = refNew;
		}

		private static SeriesManagerChangedEventArgs _empty;
		private ISeriesManager _old;
		private ISeriesManager _new;
	}
}
