/*
 * Saved vertical line study that adds text visibility, a vertical text position and a position for
 * the crossing date label to the single-point base. Unlike the horizontal and right line types, it
 * does not implement ILineStudyHorizontal.
 */
using System;
using JalvaDor.LineStudies;

namespace JalvaDor.Serialization.DataObjects
{
	[Serializable]
	public class TrendLineVertical : SinglePointBase
	{
      private bool textVisible;
      public bool TextVisible
      {
         get { return textVisible; }
         set { textVisible = value; }
      }

      private VerticalPosition verticalPosition;
      public VerticalPosition VerticalPosition
      {
         get { return verticalPosition; }
         set { verticalPosition = value; }
      }

      private CrossPosition crossDatePosition;
      public CrossPosition CrossDatePosition
      {
         get { return crossDatePosition; }
         set { crossDatePosition = value; }
      }
	}
}
