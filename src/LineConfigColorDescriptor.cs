/*
 * Exposes one named color property of a LineConfig to a property-descriptor consumer, shown as a
 * System.Drawing Color but stored on the config as a System.Windows.Media Color. GetValue,
 * SetValue and ResetValue all find the property by reflection, using the descriptor's Name on the
 * config's runtime type. They ignore the component argument and act on the config passed to the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace JalvaDor
{
    public class LineConfigColorDescriptor : PropertyDescriptor
    {
        private LineConfig config_;

        public override bool IsReadOnly => false;

        public override Type PropertyType => typeof(Color);

        /// <summary>
        /// A new converter is created on each access; it supplies the space-separated RGB text.
        /// </summary>
        public override TypeConverter Converter => new LineConfigColorConverter();

        public override Type ComponentType => typeof(LineConfig);

        public LineConfigColorDescriptor(LineConfig config, string name, Attribute[] attrs) : base(name, attrs)
        {
            config_ = config;
        }

        public override void ResetValue(object component)
        {
            // If Name matches no property, the reset does nothing.
            PropertyInfo propInfo = config_.GetType().GetProperty(Name);

            if (propInfo != null) {
                propInfo.SetValue(config_, System.Windows.Media.Colors.Green, null);
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Returning false reports the value as never needing to be persisted.
            return false;
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override void SetValue(object component, object value)
        {
            // Values that are not a Color are ignored without error.
            if (value is Color) {
                Color color = (Color)value;
                // FromRgb builds an opaque color (A=255), so any incoming alpha is lost.
                value = System.Windows.Media.Color.FromRgb(color.R, color.G, color.B);

                PropertyInfo propInfo = config_.GetType().GetProperty(Name);

                if (propInfo != null) {
                    propInfo.SetValue(config_, (System.Windows.Media.Color)value, null);
                }
            }
        }

        public override object GetValue(object component)
        {
            PropertyInfo propInfo = config_.GetType().GetProperty(Name);

            if (propInfo != null) {
                // The cast requires the property to hold a media Color.
                var mediaColor = (System.Windows.Media.Color)propInfo.GetValue(config_, null);

                // Unlike SetValue, reading keeps the stored alpha.
                return Color.FromArgb(mediaColor.A, mediaColor.R, mediaColor.G, mediaColor.B);
            }

            // The converter shows this null as an empty string.
            return null;
        }
    }
}
