/*
 * Serializable data object for a Fibonacci fan, adding nothing to FibonacciBase.
 */
using System;
using JalvaDor.PriceStyles;
using JalvaDor.Framework;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class FibonacciFan : FibonacciBase
    {
    }
}
