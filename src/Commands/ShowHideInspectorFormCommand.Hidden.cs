using System;

namespace JalvaDor.Commands
{
    public partial class ShowHideInspectorFormCommand
    {
        /// <summary>
        /// Hidden maths of the logarithmic scale engine: the magnitude of a value or span.
        /// </summary>
        public static double Ⴃ(double value, int a, char b)
        {
            return Math.Abs(value);
        }
    }
}
