using System;
using System.Xml.Serialization;
namespace JalvaDor
{
	/// <summary>
	/// Represents request error event args.
	/// </summary>

	public class RequestErrorArgs : EventArgs
	{
		/// <summary>
		/// Empty request error args instance
		/// </summary>

		private static RequestErrorArgs _empty;
		/// <summary>
		/// Backing: <see cref="ContextID"/>
		/// </summary>

		string _contextID;
		/// <summary>
		/// Backing: <see cref="ErrorCode"/>
		/// </summary>

		string _errorCode;
		/// <summary>
		/// Backing: <see cref="ErrorMessage"/>
		/// </summary>

		string _errorMessage;
		/// <summary>
		/// Gets ID of request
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
		/// Gets error code.
		/// </summary>

		[XmlIgnore]
		public string ErrorCode
		{
			get
			{
				return _errorCode;
			}
			private set
			{
				_errorCode = value;
			}
		}
		/// <summary>
		/// Gets description of error.
		/// </summary>

		[XmlIgnore]
		public String ErrorMessage
		{
			get
			{
				return _errorMessage;
			}
			private set
			{
				_errorMessage = value;
			}
		}
		/// <summary>
		/// Represents empty instance of request error args
		/// </summary>

		public static RequestErrorArgs Empty
		{
			get
			{
				// Lazy creation without a lock means concurrent first reads can yield different
				// instances; since every setter is private, any copy still carries only empty
				// strings.
				if (RequestErrorArgs._empty == null)
				{
					RequestErrorArgs._empty = new RequestErrorArgs();
				}
				return RequestErrorArgs._empty;
			}
		}
		/// <summary>
		/// Initializes new instance of request error args.
		/// </summary>

		public RequestErrorArgs()
		{
			// All three strings start empty rather than null, so handlers of Empty can read them
			// directly.
			this.ContextID = string.Empty;
			this.ErrorCode = string.Empty;
			this.ErrorMessage = string.Empty;
		}
		/// <summary>
		/// Initializes new instance of request error args.
		/// </summary>
		/// <param name="contextID">Request ID</param>
		/// <param name="errorCode">Error Code</param>
		/// <param name="errorMsg">Error Description</param>

		public RequestErrorArgs(String contextID, String errorCode, String errorMsg)
		{
			// The values are stored unchecked, so any of them may be null when a caller passes
			// null.
			this.ContextID = contextID;
			this.ErrorCode = errorCode;
			this.ErrorMessage = errorMsg;
		}

		/// <summary>
		/// Obfuscator scratch table, read and written by the CultureResource getters.
		/// </summary>
		internal static readonly char[] ႤႣ = new char[164];

		internal static char[] CharTable => ႤႣ;
	}
}
