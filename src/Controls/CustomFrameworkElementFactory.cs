/*
 * Subclasses FrameworkElementFactory so that a value converter and an IgnoreFormatOnCopy flag
 * travel with the element type it builds; the constructor just passes the type to the base.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Data;

#endregion Using Directives

namespace JalvaDor.Controls
{
    public class CustomFrameworkElementFactory : FrameworkElementFactory
    {
        public CustomFrameworkElementFactory(Type type) : base(type) { }
        public bool IgnoreFormatOnCopy { get { return ignoreFormatOnCopy; } set { ignoreFormatOnCopy = value; } }
        public IValueConverter Converter { get { return converter; } set { converter = value; } }

        private bool ignoreFormatOnCopy;
        private IValueConverter converter;
    }
}
