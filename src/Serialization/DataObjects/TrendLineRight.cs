/*
 * Saved line study with the same two members as TrendLineHorizontal: text visibility and
 * horizontal position over the single-point base. It is still a separate type, so its objects are
 * kept distinct from horizontal lines.
 */
using System;
using JalvaDor.LineStudies;

namespace JalvaDor.Serialization.DataObjects
{
   [Serializable]
   public class TrendLineRight : SinglePointBase, ILineStudyHorizontal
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
