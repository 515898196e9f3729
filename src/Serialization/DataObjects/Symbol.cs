/*
 * Serializable record of a symbol's name, an inspector point and a flag for showing nominal
 * values. Clone copies every field; Point is a struct and the name is an immutable string, so the
 * copy shares no mutable state with the original.
 */
using System;
using System.Drawing;

namespace JalvaDor.Serialization.DataObjects
{
	[Serializable]
	public class Symbol : ICloneable
	{
      public Symbol() { }

      private string name;
      public string Name
      {
         get { return name; }
         set { name = value; }
      }

      private Point inspector;
      public Point Inspector
      {
         get { return inspector; }
         set { inspector = value; }
      }
      
      private bool canShowNominalValues;
      public bool CanShowNominalValues
      {
         get { return canShowNominalValues; }
         set { canShowNominalValues = value; }
      }

      public object Clone()
      {
         return MemberwiseClone();
      }
   }
}
