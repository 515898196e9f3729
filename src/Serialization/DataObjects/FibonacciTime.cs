/*
 * Holds the serializable settings for a Fibonacci time drawing: two flags, ExtendTop and
 * ExtendBottom, added to the FibonacciBase data, each kept in its own plain backing field and
 * false until set.
 */
using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Represents an object for serializing Fibonacci Time
    /// </summary>
    [Serializable]
    public class FibonacciTime : FibonacciBase
    {
        #region Fields
        private bool _extendTop;
        private bool _extendBottom;
        #endregion

        public bool ExtendTop
        {
            get => _extendTop;
            set => _extendTop = value;
        }

        public bool ExtendBottom
        {
            get => _extendBottom;
            set => _extendBottom = value;
        }


    }
}
