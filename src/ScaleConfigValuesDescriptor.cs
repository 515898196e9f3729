using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;

namespace JalvaDor
{
    /// <summary>
    /// Exposes a ScaleConfig's Values as an editable List&lt;double&gt; property, with
    /// ScaleConfigValuesConverter supplied as its converter.
    /// </summary>
    public class ScaleConfigValuesDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Captured at construction; SetValue writes to it as well as to the component passed in,
        /// so the two stay in step when they differ.
        /// </summary>
        private ScaleConfig _scaleConfig;

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return typeof(List<double>);
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                // A new converter is created each time this property is read.
                return new ScaleConfigValuesConverter();
            }
        }

        public override Type ComponentType
        {
            get
            {
                return typeof(ScaleConfig);
            }
        }

        public ScaleConfigValuesDescriptor(ScaleConfig scaleConfig, string name, Attribute[] attrs) : base(name, attrs)
        {
            _scaleConfig = scaleConfig;
        }

        /// <summary>
        /// CanResetValue reports true, but a reset leaves the value unchanged.
        /// </summary>
        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Returning false marks the value as not needing to be persisted.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
            // Values of any other type are ignored without error.
            if (value is List<double>)
            {
                List<double> values = (List<double>)value;
                (component as ScaleConfig).Values = values;
                _scaleConfig.Values = values;
            }
        }

        public override object GetValue(object component)
        {
            // If component is not a ScaleConfig, the as-cast yields null and reading Values throws
            // NullReferenceException.
            return (component as ScaleConfig).Values;
        }
    }
}
