/*
 * Decides which LineConfig properties a property grid shows, and how the object reads as text
 * there. GetProperties filters the base property list against the current config. Color properties
 * are dropped or kept based on the color-scheme flag and the drawing mode, and kept ones are
 * wrapped in LineConfigColorDescriptor. The scale-marker property is shown only when the config
 * reports one. ConvertTo gives a one-line summary, and CanConvertFrom refuses string input, so
 * that summary cannot be typed back.
 */
using JalvaDor.Chart.EventArgs;
using JalvaDor.PaintObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace JalvaDor
{
    public class LineConfigConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
            Attribute[] attributes)
        {
            var pdc = base.GetProperties(context, value, attributes);
            var config = value as LineConfig;
            var destPropertyDescriptors = new List<PropertyDescriptor>();

            // Names are taken from lambdas so the comparisons below stay in step if the properties
            // are renamed.
            string colorUpProp = Framework.Utils.PropertyHelper.GetMemberName<LineConfig>(k => k.LineColorUp);
            string colorDwnProp = Framework.Utils.PropertyHelper.GetMemberName<LineConfig>(k => k.LineColorDown);
            string colorProp = Framework.Utils.PropertyHelper.GetMemberName<LineConfig>(k => k.LineColor);
            string colorStrTypePropLower = Framework.Utils.PropertyHelper.GetMemberName<LineConfig>(k => k.StairColorLower);
            string colorStrTypePropUpper = Framework.Utils.PropertyHelper.GetMemberName<LineConfig>(k => k.StairColorUpper);
            string prcLineScaleMarker = Framework.Utils.PropertyHelper.GetMemberName<LineConfig>(k => k.ShowScaleMarker);

            for (var i = 0; i < pdc.Count; i++)
            {
                var property = pdc[i];
                if (property.PropertyType == typeof(Color))
                {
	                // A color fixed by the scheme hides every Color-typed property, whatever the
	                // drawing mode.
	                if (config.IsFixedColorFromColorScheme == YesNoOption.Yes)
	                {
		                continue;
	                }

                    // For example, with stHistogramUpDown, LineColor is dropped and the up and
                    // down colors are kept. The stair colors are then dropped by the next check.
                    if (config.LineDrawing != SeriesTypeEnum.stHistogramUpDown)
                    {
                        if (property.Name == colorUpProp)
                            continue;
                        if (property.Name == colorDwnProp)
                            continue;
                    }
                    else if (property.Name == colorProp)
                    {
                        continue;
                    }

                    if (config.LineDrawing != SeriesTypeEnum.stStairLowerUp)
                    {
                        if (property.Name == colorStrTypePropUpper)
                            continue;
                        if (property.Name == colorStrTypePropLower)
                            continue;
                    }
                    else if (property.Name != colorStrTypePropUpper && property.Name != colorStrTypePropLower)
                    {
                        continue;
                    }

                    // The attributes are copied so the wrapping descriptor keeps the original's
                    // display attributes, such as category and description.
                    var attributesCount = property.Attributes.Count;
                    var arr = new Attribute[attributesCount];
                    property.Attributes.CopyTo(arr, 0);

                    destPropertyDescriptors.Add(new LineConfigColorDescriptor(config, property.Name, arr));
                }
                else
                {
                    if (property.Name == prcLineScaleMarker)
                    {
                        // The scale-marker option is hidden when the config reports no scale
                        // marker to act on.
                        if (!config.HasAnyShowScaleMarker())
                            continue;
                    }

                    destPropertyDescriptors.Add(property);
                }
            }

            return new PropertyDescriptorCollection(destPropertyDescriptors.ToArray());
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // A null value shows as an empty string rather than throwing.
                return value != null ? ((LineConfig) value).ToVisibleString() : string.Empty;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Returning false keeps the grid from accepting typed text for the whole object, while
            // its sub-properties stay editable.
            if (sourceType == typeof(string))
            {
                return false;
            }
            return base.CanConvertFrom(context, sourceType);
        }
    }
}
