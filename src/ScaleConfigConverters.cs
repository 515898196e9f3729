/*
 * Type converters shape how a ScaleConfig is shown in a property grid. The expandable converter
 * lists the object's properties and keeps its LabelMode and other members. It holds back the
 * List<double> property and lists it only when the label mode is Fixed, and then through a
 * ScaleConfigValuesDescriptor that carries the list's name and attributes. Both converters turn
 * their value into a summary string and refuse conversion from string, so neither entry can be
 * typed in as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace JalvaDor
{
    public class ScaleConfigConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptor propValues = null;
            var attributeArr = new Attribute[] { };
            // Fixed is the starting value, so if no LabelMode property turns up, the values entry
            // is still added after the loop.
            var labelMode = LabelMode.Fixed;

            var coll = new List<PropertyDescriptor>();
            var propertyDescriptorCollection = base.GetProperties(context, value, attributes);

            foreach (PropertyDescriptor prop in propertyDescriptorCollection)
            {
                if (prop.PropertyType == typeof(LabelMode))
                {
                    // The label mode is read from the live object, so the set of listed properties
                    // follows its current setting each time the grid asks.
                    labelMode = (LabelMode)prop.GetValue(value);
                    coll.Add(prop);
                }
                else if (prop.PropertyType == typeof(List<double>))
                {
                    // The list is not added here; whether it is listed is decided after the loop,
                    // once the label mode is known.
                    propValues = prop;
                }
                else
                {
                    coll.Add(prop);
                }
            }

            if (labelMode == LabelMode.Fixed)
            {
                // The list property's attributes are copied into an array so the replacement
                // descriptor keeps the same attributes as the property it stands for.
                var attributes2 = propValues.Attributes;
                attributeArr = new Attribute[attributes2.Count];
                attributes2.CopyTo(attributeArr, 0);
                coll.Add(new ScaleConfigValuesDescriptor((ScaleConfig)value, propValues.Name, attributeArr));
            }

            return new PropertyDescriptorCollection(coll.ToArray());
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // String sources are refused; any other source type is left to the base converter's
            // rules.
            return sourceType != typeof(string) && base.CanConvertFrom(context, sourceType);
        }


        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                        Object value, Type destinationType)
        {
            if (destinationType == typeof(String) && value is ScaleConfig)
            {
                var p = value as ScaleConfig;
                return p.ToVisibleString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }

    public class ScaleConfigValuesConverter : TypeConverter
    {

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                                      Object value, Type destinationType)
        {
            if (destinationType == typeof(String))
            {
                if (value != null)
                {
                    // The text comes from the owning ScaleConfig found through context.Instance,
                    // not from the list value itself. A null value or an owner that is not a
                    // ScaleConfig gives an empty string.
                    var r = context.Instance as ScaleConfig;
                    if (r  != null)
                    {
                        return r.ToVisibleConfigValues();
                    }
                }

                return string.Empty;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType != typeof(string) && base.CanConvertFrom(context, sourceType);
        }

    }

}
