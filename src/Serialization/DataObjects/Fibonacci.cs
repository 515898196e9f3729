/*
 * Serializable subclass that adds no members of its own to FibonacciBase.
 */
using System;
using System.Xml.Serialization;
using JalvaDor.PaintObjects;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class Fibonacci : FibonacciBase
    {
    }
}
