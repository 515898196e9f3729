/*
 * A value type for last-close labels that pairs a number with a brush, a drawing layer and a
 * separate display value. Value, display value and brush live in an inner DisplayingData field,
 * while ZIndex is kept apart. Any double converts implicitly, which is how Empty is built from
 * NaN.
 */
using System;
using System.Diagnostics;
using System.Windows.Media;


namespace JalvaDor.ModelObjects
{
    [DebuggerDisplay(debuggerDisplayValue)]
    public struct LastClose : IEquatable<LastClose>
    {
        public static LastClose Empty = (LastClose)Double.NaN;
        const string debuggerDisplayValue = "Value: {Value}, Brush: {Brush}, DisplayValue:{DisplayValue}";
        DisplayingData Data;
        public double DisplayValue { get { return Data.displayValue; } set { Data.displayValue = value; } }
        public double Value { get { return Data.value; } set { Data.value = value; } }
        public SolidColorBrush Brush { get { return Data.brush; } set { Data.brush = value; } }
        int zIndex;
        public int ZIndex
        {
            get { return zIndex; }
            set { zIndex = value; }
        }

        public LastClose(double value, SolidColorBrush brush = null, int zIndex = 0, double displayValue = Double.NaN)
            : this()
        {
            Value = value;
            Brush = brush;
            // Zero or negative layers fall back to MainLabelScaleMarkers, so the implicit
            // conversion, which passes 0, gets that layer.
            ZIndex = zIndex > 0 ? zIndex : ZIndexConstants.MainLabelScaleMarkers;
            DisplayValue = displayValue;
        }

        public override int GetHashCode()
        {
            // Value is left out, so values that Equals treats as equal within its tolerance still
            // hash alike.
            return (Brush ?? Brushes.Black).Color.GetHashCode() ^ ZIndex.GetHashCode() ^ DisplayValue.GetHashCode();
        }

        public static LastClose BuildForIndicator(double value, SolidColorBrush brush)
        {
            return new LastClose(value, brush, ZIndexConstants.IndicatorLabelScaleMarkers, Double.NaN);
        }

        public static bool operator ==(LastClose value, LastClose other)
        {
            return value.Equals(other);
        }

        public static bool operator !=(LastClose value, LastClose other)
        {
            return !value.Equals(other);
        }

        public static implicit operator LastClose(double value)
        {
            return new LastClose(value, null, 0, Double.NaN);
        }


        #region IEquatable<LastClose> Members

        public bool Equals(LastClose other)
        {
            var brush = Brush ?? Brushes.Black;
            var otherBrush = other.Brush ?? Brushes.Black;
            // NaN fails the tolerance test, but double.Equals treats NaN as equal, so Empty equals
            // itself. For example, 1.00000001 and 1.0 differ by 1e-8, below 1e-7, so they match.
            return (Math.Abs(Value - other.Value) < 0.0000001 || Value.Equals(other.Value)) && brush.Color == otherBrush.Color && ZIndex == other.ZIndex && DisplayValue.Equals(other.DisplayValue);
        }

        public override bool Equals(object obj)
        {
            // Null or any other type ends in ValueType.Equals, which returns false.
            return obj is LastClose ? Equals((LastClose)obj) : base.Equals(obj);
        }

        #endregion


    }
}
