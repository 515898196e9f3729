using System;
using System.Xml.Serialization;
namespace JalvaDor
{
	/// <summary>
	/// Represents historical data retrievement event args
	/// </summary>

	public class HistoricalDataArgs : EventArgs
	{
		/// <summary>
		/// Empty historical data args
		/// </summary>

		private static HistoricalDataArgs _empty;
		/// <summary>
		/// Backing: <see cref="ContextID"/>
		/// </summary>

		string _contextID;
		/// <summary>
		/// Backing: <see cref="RequestDate"/>
		/// </summary>

		DateTime _requestDate;
		/// <summary>
		/// Backing: <see cref="Date"/>
		/// </summary>

		DateTime _date;
		/// <summary>
		/// Backing: <see cref="Value"/>
		/// </summary>

		double _value;
		/// <summary>
		/// Represents empty historical data args.
		/// </summary>

		public static HistoricalDataArgs Empty
		{
			get
			{
				// The shared instance is created lazily and without a lock, so two threads reading
				// Empty at first use may each build one; callers should not rely on reference
				// equality with Empty.
				if (HistoricalDataArgs._empty == null)
				{
					HistoricalDataArgs._empty = new HistoricalDataArgs();
				}
				return HistoricalDataArgs._empty;
			}
		}
		/// <summary>
		/// Gets id of request
		/// </summary>

		[XmlIgnore]
		public string ContextID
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
		/// Gets or sets the RequestDate.
		/// </summary>

		[XmlIgnore]
		public DateTime RequestDate
		{
			get
			{
				return _requestDate;
			}
			private set
			{
				_requestDate = value;
			}
		}
		/// <summary>
		/// Gets historical data point date
		/// </summary>

		[XmlIgnore]
		public DateTime Date
		{
			get
			{
				return _date;
			}
			private set
			{
				_date = value;
			}
		}
		/// <summary>
		/// Gets historical data point value
		/// </summary>

		[XmlIgnore]
		public double Value
		{
			get
			{
				return _value;
			}
			private set
			{
				_value = value;
			}
		}
		/// <summary>
		/// Initializes new instance of historical data args class
		/// </summary>

		public HistoricalDataArgs()
		{
			// Defaults give a non-null context and DateTime.MinValue dates, so handlers can
			// compare ContextID and dates without null checks.
			this.ContextID = String.Empty;
			this.RequestDate = DateTime.MinValue;
			this.Date = DateTime.MinValue;
			this.Value = 0;
		}
		/// <summary>
		/// Initializes new instance of historical data args class
		/// </summary>
		/// <param name="contextID">Request ID</param>
		/// <param name="requestDate">Request Date</param>
		/// <param name="date">Data Date</param>
		/// <param name="value">Data Value</param>

		public HistoricalDataArgs(String contextID, DateTime requestDate, DateTime date, double value)
		{
			// No argument is checked here, so a null contextID is stored as given, unlike the
			// parameterless constructor.
			this.ContextID = contextID;
			this.RequestDate = requestDate;
			this.Date = date;
			this.Value = value;
		}
	}
}
