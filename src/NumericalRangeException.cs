/*
 * Exception type whose single constructor passes a message to Exception.
 */
using System;
namespace JalvaDor
{
    public class NumericalRangeException : Exception
    {
        public NumericalRangeException(string message) :
            base(message)
        { }
    }
}
