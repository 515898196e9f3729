/*
 * Holds a Min/Max pair, an auto-fit flag and a height in a struct, so assigning it copies all four
 * values and changing a copy leaves the original as it was.
 */
namespace JalvaDor.Scale
{
	internal struct ScaleCalculationInfo
	{
		private double height;

		private double min;

		private double max;

		private bool isAutoFit;

		/// <summary>
		/// Min and Max are stored as given, with no check that Min is below Max.
		/// </summary>
		public double Min
		{
			get
			{
				return min;
			}
			set
			{
				min = value;
			}
		}

		public double Max
		{
			get
			{
				return max;
			}
			set
			{
				max = value;
			}
		}

		public bool IsAutoFit
		{
			get
			{
				return isAutoFit;
			}
			set
			{
				isAutoFit = value;
			}
		}

		public double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		public override string ToString()
		{
			string format = JalvaDor.Markers.MarkerCollection.Ⴍ(null, 1943353585, 2, 5);
			// The array order is Min, Max, IsAutoFit, Height, and the format call receives the
			// values in that order.
			object[] args = new object[4];
			args[0] = Min;
			args[1] = Max;
			args[2] = IsAutoFit;
			args[3] = Height;
			return SymbolView.Ⴅ<string>(format, args, 'ϕ', 'ϛ');
		}

		/// <summary>
		/// Runs once, before the struct is first used.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		static ScaleCalculationInfo()
		{
			JalvaDor.Commands.LineStudyUnlockAllCommand.Ⴈ();
		}
	}
}
