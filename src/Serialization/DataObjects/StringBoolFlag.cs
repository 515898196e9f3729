/*
 * Serializable pair of a string key and a boolean, with an empty constructor and one that sets
 * both values through the properties.
 */
using System;

namespace JalvaDor.Serialization.DataObjects
{
	[Serializable]
	public class StringBoolFlag : ICloneable
	{
		private string key;
		private bool value;
		public StringBoolFlag()
		{
		}

		public StringBoolFlag(string key, bool value)
		{
			Key = key;
			Value = value;
		}

		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public bool Value
		{
			get { return value; }
			// The parameter shadows the field here, so "this." is required or the value would be
			// assigned to itself.
			set { this.value = value; }
		}

		/// <summary>
		/// The cast can't yield null, because MemberwiseClone returns an object of this same
		/// runtime type.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone() as StringBoolFlag;
		}
	}
}
