/*
 * Declares a sealed exception that takes no arguments, with a nested holder class that exposes
 * three internal fields.
 */
using System;

namespace JalvaDor.Scale.Expceptions
{
    sealed class InvalidScaleException : Exception
    {
        /// <summary>
        /// Takes no message, so the base Exception supplies its default message text.
        /// </summary>
        public InvalidScaleException()
        {
        }

        internal sealed class ScaleState
        {
            internal string pm;
            internal LineConfig Config;
            internal int Value;

            internal ScaleState()
            {
            }
        }
    }
}
