using System;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Represents a base object for serializing a position of a point
    /// </summary>
    [Serializable]
    public class BasePosition
    {

    }
}
