using System;
using System.ComponentModel;
using System.Reflection;

namespace JalvaDor
{
    /// <summary>
    /// Describes the allowed bounds, step, display format and default of one numeric setting.
    /// </summary>
    public class NumericalRange
    {
        private struct MemberValues
        {
            public Double Min;
            public Double Max;
            public Double Step;
            public String Format;
            public Double DefaultValue;
        }

        private MemberValues _memberValues;

        /// <summary>
        /// Gets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public Double Min
        {
            get
            {
                return _memberValues.Min;
            }
        }
        /// <summary>
        /// Gets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public Double Max
        {
            get
            {
                return _memberValues.Max;
            }
        }
        /// <summary>
        /// Gets the step of the value change (increase/decrease).
        /// </summary>
        /// <value>The change.</value>
        public Double Step
        {
            get
            {
                return _memberValues.Step;
            }
        }
        /// <summary>
        /// Gets the format of the value (how it is formated).
        /// </summary>
        /// <value>The format.</value>
        public String Format
        {
            get
            {
                return _memberValues.Format;
            }
        }
        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public Double DefaultValue
        {
            get
            {
                return _memberValues.DefaultValue;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="NumericalRange"/> class.
        /// </summary>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        /// <param name="step">Change - step of the increments/decrements.</param>
        /// <param name="format">
        /// Format of the value.
        /// When null or empty - a default format is chosen depending on whether min and max are whole numbers.
        /// </param>
        /// <param name="defaultValue">The default value.</param>
        public NumericalRange( Double min, Double max, Double step = Double.NaN, String format = null, Double defaultValue = default( Double ) )
        {
            _memberValues.Min = min;
            _memberValues.Max = max;
            // With no step given, ranges whose minimum magnitude is below 1 step by 0.01 and
            // others by 1; for example min 0.5 gives 0.01 and min -5 gives 1. The choice depends
            // on min alone, not on max.
            _memberValues.Step = Double.IsNaN( step ) ? ( Math.Abs( min ) < 1 ) ? 0.01d : 1 : step;
            if( String.IsNullOrEmpty( format ) )
            {
                // Both bounds being whole numbers selects one default format; any fractional bound
                // selects the other.
                if( ( min % 1 == 0 ) && ( max % 1 == 0 ) )
                    format = JalvaDor.Commands.RelatedNewsMenuCommand.Ⴀ( 7845507, 6, 2L, 5 );
                else
                    format = UneditableConverter.Ⴍ( '+', 2, 241193803, 6 );
            }
            _memberValues.Format = format;
            _memberValues.DefaultValue = defaultValue;
        }
        /// <summary>
        /// Makes validation of specified value range.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <returns>
        /// Returns validated value.
        /// </returns>
        public Double Validate( Double value )
        {
            // Values are clamped rather than rejected. Max is applied first and min last, so if
            // min exceeds max the result is always min.
            if( value > _memberValues.Max ) value = _memberValues.Max;
            if( value < _memberValues.Min ) value = _memberValues.Min;
            return value;
        }
        /// <summary>
        /// Gets the property NumericalRange value of the context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>Returns PropertyGrid.NumericalRange value from this context.</returns>
        /// <exception cref="NumericalRangeException">Thrown when the context provides no NumericalRange.</exception>
        public static NumericalRange GetRange( ITypeDescriptorContext context )
        {
            object range = null;
            // The range is looked up through a non-public instance method on the edited object,
            // which receives the property descriptor, so each owner type decides which range
            // applies to which property.
            var ownerType = ( context.Instance ).GetType();
            var method = ownerType.GetMethod( InternalUtils.Ⴃ( 'Ì', null, 2, 1637811772 ), BindingFlags.NonPublic | BindingFlags.Instance );

            if( method != null )
            {
                var obj = method.Invoke( context.Instance, new object[] { context.PropertyDescriptor } );
                // A missing method, a null return or a result of any other type all end in the
                // exception below.
                if( obj != null && obj is NumericalRange )
                {
                    range = obj as NumericalRange;
                }
            }

            if( !( range is NumericalRange ) )
            {
                // Callers must handle this exception; the editor catches it and keeps the old
                // value.
                throw new NumericalRangeException( CultureResource.EXCEPTION_NUMERICAL_RANGE );
            }

            return range as NumericalRange;
        }
    }
}
