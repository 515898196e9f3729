namespace JalvaDor
{
	/// <summary>
	/// A series manager with no support for data.
	/// </summary>
	public class SeriesManagerEmpty : SeriesManagerBase
	{
		#region SeriesManagerBase overrides
		/// <summary>
		/// Gets if series does not have bars.
		/// </summary>
		public override bool IsEmpty
		{
			get { return true;}
		}
		#endregion

		/// <summary>
		/// Initialize a new instance of <c>SeriesManagerEmpty</c>.
		/// </summary>
		public SeriesManagerEmpty()
		{
		}

		/// <summary>
		/// Create an empty bar.
		/// </summary>
		public override ISeriesBar CreateNewBar(ITick tick, bool raiseEvent = true)
		{
			// Returns null rather than a bar; callers must check before use.
			return null;
		}

		/// <summary>
		/// Update last bar.
		/// </summary>
		public override void UpdateLastBar(ITick tick)
		{
		}

		/// <summary>
		/// Reset series manager.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
		}

		/// <summary>
		/// Spend series history required for incremental work.
		/// </summary>
		public override void Synchronize(ITick tick)
		{
		}
	}
}
