using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Represents an object for serializing Fibonacci Recursive
    /// </summary>
    [Serializable]
    public class FibonacciRecursive : FibonacciBase
    {

    }
}
