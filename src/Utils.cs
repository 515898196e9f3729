using System;
using System.Globalization;

namespace JalvaDor
{
    public static partial class Utils
    {
        /// <summary>
        /// The decimal separator of the current culture, the one double.Parse expects.
        /// </summary>
        public static string NumberDecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// The attribute of the type given on the object's class or the nearest base class that has
        /// one; null when none has.
        /// </summary>
        public static Attribute GetCustomAttribute(object target, Type attributeType)
        {
            return Attribute.GetCustomAttribute(target.GetType(), attributeType);
        }
    }
}
