namespace JalvaDor.PaintObjects
{
   using System;
   using System.Xml.Serialization;
   using JalvaDor;
   using JalvaDor.Controls;
   using JalvaDor.LineStudies;

   /// <summary>
   /// One fractional ray of a speed-resistance drawing; instances are ordered by FractionValue and
   /// cloned shallowly.
   /// </summary>
   [XmlRoot(Namespace = "Paint.SpeedLine")]
   public class SpeedLine: GeometryLine, IComparable<SpeedLine>, ICloneable<SpeedLine>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="SpeedLine"/> class.
      /// </summary>
      public SpeedLine()
      {
         Position = new System.Windows.Point();
         // The parameterless default pairs the "1/3" label with a value of 1.0, so a line built
         // this way is drawn at the end price, not one third of the way.
         this.FractionLabel = "1/3";
         this.FractionValue = 1.0;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="SpeedLine"/> class.
      /// </summary>
      /// <param name="fractionText">The fraction text.</param>
      /// <param name="fractionValue">The fraction value.</param>
      public SpeedLine(string fractionText, double fractionValue)
      {
         Position = new System.Windows.Point();
         this.FractionLabel = fractionText;
         this.FractionValue = fractionValue;
      }

      private string fractionLabel;

      /// <summary>
      /// Gets or sets the label.
      /// </summary>
      /// <value>The label.</value>
      public string FractionLabel { get { return this.fractionLabel; } set { this.fractionLabel = value; } }

      private double fractionValue;

      /// <summary>
      /// Gets or sets the fraction value.
      /// </summary>
      /// <value>The fraction value.</value>
      public double FractionValue { get { return this.fractionValue; } set { this.fractionValue = value; } }

      /// <summary>
      /// Compares the current instance with another object of the same type.
      /// </summary>
      /// <returns>
      /// A value that indicates the relative order of the objects being compared. The return value has these meanings:
      /// Less than zero:
      /// This instance precedes <paramref name="other"/> in the sort order.
      /// Zero:
      /// This instance occurs in the same position in the sort order as <paramref name="other"/>.
      /// Greater than zero:
      /// This instance follows <paramref name="other"/> in the sort order.
      /// </returns>
      /// <param name="other">An object to compare with this instance.</param>
      public int CompareTo(SpeedLine other)
      {
         // Sorting follows FractionValue only, so two lines with equal values but different labels
         // compare as equal; a null other throws.
         return this.FractionValue.CompareTo(other.FractionValue);
      }

      /// <summary>
      /// Returns a copy of this <see cref="SpeedLine"/>
      /// </summary>
      /// <returns>
      /// Copy of this instance
      /// </returns>
      public SpeedLine Clone()
      {
         // A shallow copy: value-type members such as Position are copied, while reference members
         // are shared with the original.
         return (SpeedLine)this.MemberwiseClone();
      }
   }
}
