/*
 * Class-only attribute holding one Register flag, set by the constructor and read-only afterwards.
 */
using System;

namespace JalvaDor
{
    using System.Windows;

    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(bool register)
        {
            this.Register = register;
        }

        public bool Register { get; private set; }
    }
}
