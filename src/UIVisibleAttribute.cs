/*
 * Class-only attribute holding one Visible flag, set by the constructor and read-only afterwards.
 */
using System;

namespace JalvaDor
{
    using System.Windows;

    [AttributeUsage(AttributeTargets.Class)]
    public class UIVisibleAttribute : Attribute
    {
        public UIVisibleAttribute(bool visible)
        {
            this.Visible = visible;
        }

        public bool Visible { get; private set; }
    }
}
