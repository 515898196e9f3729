/*
 * Abstract base for WPF value converters that gives each concrete converter type one lazily
 * created shared object through the static Instance property. Subclasses supply Convert and
 * ConvertBack.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace JalvaDor.Framework.Converter.Base
{
    public abstract class StaticValueConverterBase<T> : IValueConverter where T : class, new()
    {
        /// <summary>
        /// This is a static field of a generic class, so each closed type T has its own separate
        /// slot.
        /// </summary>
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new T();

                return _instance;
            }
        }

        public abstract object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        public abstract object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }
}
