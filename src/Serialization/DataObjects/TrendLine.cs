using System;
using JalvaDor.LineStudies;
using JalvaDor.Serialization.DataObjects;
using Cursors = System.Windows.Input.Cursors;

namespace JalvaDor.Serialization.DataObjects
{
	/// <summary>
	/// Saved trend line. Extension flags and proportional Y factors add to the single-point data of
	/// the base class.
	/// </summary>
	[Serializable]
	public class TrendLine : SinglePointBase
	{
      public TrendLine() { }

      private bool extendRight;
      public bool ExtendRight
      {
         get { return extendRight; }
         set { extendRight = value; }
      }

      private bool extendLeft;
      public bool ExtendLeft
      {
         get { return extendLeft; }
         set { extendLeft = value; }
      }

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
