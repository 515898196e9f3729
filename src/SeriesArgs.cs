using System;
using System.Collections.Generic;
namespace JalvaDor
{
	/// <summary>
	/// Represents series event data.
	/// </summary>

	public class SeriesArgs : EventArgs
	{
		/// <summary>
		/// Empty series args.
		/// </summary>

		private static SeriesArgs _empty;
		/// <summary>
		/// Gets series.
		/// </summary>

		public IList<ISeriesBar> Series
		{
			get;
			private set;
		}
		/// <summary>
		/// Gets context id.
		/// </summary>

		public String ContextID
		{
			get
			{
				return _contextID;
			}
			private set
			{
				_contextID = value;
			}
		}
		/// <summary>
		/// Gets empty instance of series args class.
		/// </summary>

		public static SeriesArgs Empty
		{
			get
			{
				// The shared Empty holds a List that can be modified through the Series property,
				// so anything added through Empty.Series is seen by every later user of Empty.
				if (SeriesArgs._empty == null)
				{
					SeriesArgs._empty = new SeriesArgs();
				}
				return SeriesArgs._empty;
			}
		}

		private string _contextID;

		/// <summary>
		/// Initializes new instance of series args class.
		/// </summary>

		public SeriesArgs()
		{
			// Starting with an empty list lets handlers enumerate Series without a null check.
			this.Series = new List<ISeriesBar>();
			this.ContextID = String.Empty;
		}
		/// <summary>
		/// Initializes new instance of series args class.
		/// </summary>
		/// <param name="contextID">Context id for filter</param>
		/// <param name="series">Object with requested data</param>

		public SeriesArgs(String contextID, IList<ISeriesBar> series)
		{
			// The list passed in is kept by reference and not copied, so changes by the caller
			// after raising the event show up here; a null series is stored as null.
			this.ContextID = contextID;
			this.Series = series;
		}
	}
}
