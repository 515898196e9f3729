/*
 * A BasePosition for a LineStudy whose Move, Resize and Update overrides take no action.
 */
namespace JalvaDor
{
	using System.Windows;
	using JalvaDor.Commands;
	using JalvaDor.LineStudies;

	public class NormalPosition:BasePosition
	{
		/// <summary>
		/// Passes the line study straight to the BasePosition constructor.
		/// </summary>
		public NormalPosition(LineStudy lineStudy):base(lineStudy)
		{
		}

		public override void Move()
		{
		}

		public override void Resize()
		{
		}

		public override void Update()
		{
		}
	}
}
