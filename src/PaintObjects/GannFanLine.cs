/*
 * Models one ray of a Gann fan as a GeometryLine that carries a label, a fraction and a flag for
 * showing its price. Lines sort by fraction through CompareTo and are copied through Clone.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace JalvaDor.PaintObjects
{
    [XmlRoot(Namespace = "Paint.GannFanLine")]
    public class GannFanLine : GeometryLine, IComparable<GannFanLine>, LineStudies.ICloneable<GannFanLine>
    {
        /// <summary>
        /// Fraction label.
        /// </summary>
        public string FractionLabel
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
            }
        }

        /// <summary>
        /// Fraction value.
        /// </summary>
        public double FractionValue
        {
            get
            {
                return this.fractionValue;
            }
            set
            {
                this.fractionValue = value;
            }
        }

        private double fractionValue;

        /// <summary>
        /// Price visibility.
        /// </summary>
        public bool PriceVisibility
        {
            get
            {
                return this.priceVisibility;
            }
            set
            {
                this.priceVisibility = value;
            }
        }

        private bool priceVisibility;

        public GannFanLine()
        {
            this.Position = default(Point);
            // Defaults are a fraction of 1 with the price shown, and the label text comes from the
            // helper call here.
            this.FractionLabel = JalvaDor.Commands.ShowHideTableValuesCommand.Ⴍ(2, null, 208741489);
            this.FractionValue = 1d;
            this.PriceVisibility = true;
        }

        public GannFanLine(string fractionLabel, double fractionValue, bool priceVisibility)
        {
            // Position starts at (0,0), while Start, End and Price keep their default values.
            this.Position = default(Point);
            this.FractionLabel = fractionLabel;
            this.FractionValue = fractionValue;
            this.PriceVisibility = priceVisibility;
        }

        /// <summary>
        /// Orders lines ascending by FractionValue, so lines at 2, 0.5 and 1 sort to 0.5, 1, 2. The
        /// other line must not be null, because its property is read directly.
        /// </summary>
        public int CompareTo(GannFanLine other)
        {
            return this.FractionValue.CompareTo(other.FractionValue);
        }

        public GannFanLine Clone()
        {
            // This is a shallow copy: numbers, points, flags and string references are duplicated,
            // and the PropertyChanged delegate field is copied too, so the clone keeps the
            // original's subscribers.
            return (GannFanLine)this.MemberwiseClone();
        }
    }
}
