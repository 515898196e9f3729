using System;
using JalvaDor.LineStudies;
using JalvaDor.Serialization.DataObjects;
using Cursors = System.Windows.Input.Cursors;

namespace JalvaDor.Serialization.DataObjects
{
	/// <summary>
	/// Saved trend line: the geometry of the base class, with the proportional Y factors of older
	/// saved trend lines.
	/// </summary>
	[Serializable]
	public class TrendLine : GeometryBase
	{
      public TrendLine() { }

      /// <summary>
      /// Stored as factors rather than absolute prices; their meaning is set by the code that
      /// builds and reads this object.
      /// </summary>
      private double proportionalFactorY1;
      public double ProportionalFactorY1
      {
         get { return proportionalFactorY1; }
         set { proportionalFactorY1 = value; }
      }

      private double proportionalFactorY2;
      public double ProportionalFactorY2
      {
         get { return proportionalFactorY2; }
         set { proportionalFactorY2 = value; }
      }
	}
}
