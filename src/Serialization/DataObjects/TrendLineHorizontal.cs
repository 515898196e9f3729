/*
 * Saved horizontal line study that adds text visibility and a horizontal text position to the
 * single-point geometry of its base class. Both properties simply read and write their backing
 * fields.
 */
using System;
using JalvaDor.LineStudies;

namespace JalvaDor.Serialization.DataObjects
{
	[Serializable]
	public class TrendLineHorizontal : SinglePointBase, ILineStudyHorizontal
	{
      private bool textVisible;
      public bool TextVisible
      {
         get { return textVisible; }
         set { textVisible = value; }
      }

      private HorizontalPosition horizontalPosition;
      public HorizontalPosition HorizontalPosition
      {
         get { return horizontalPosition; }
         set { horizontalPosition = value; }
      }
	}
}
