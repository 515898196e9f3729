using System;
namespace JalvaDor.Serialization.DataObjects
{
	/// <summary>
	/// Represents the column in the Data Table indicator.
	/// </summary>

	[Serializable]
	public class TableValuesColumn : ICloneable
	{
		/// <summary>
		/// The column name.
		/// </summary>

		string _name;
		/// <summary>
		/// The column width.
		/// </summary>

		int _width;
		/// <summary>
		/// Gets or sets the column name.
		/// </summary>
		/// <value> The column name.</value>

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		/// <summary>
		/// Gets or sets the column width.
		/// </summary>
		/// <value> The column width.</value>

		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}
		/// <summary>
		/// Initializes a new instance of the TableValuesColumn class.
		/// </summary>

		public TableValuesColumn()
		{
		}
		/// <summary>
		/// Clones current instance.
		/// </summary>
		/// <returns>Cloned TableValuesColumn's instance.</returns>

		public object Clone()
		{
			// A shallow copy is enough because both fields are a string and an int; a field of a
			// mutable reference type added later would be shared between the original and the
			// clone.
			return this.MemberwiseClone();
		}
	}
}
