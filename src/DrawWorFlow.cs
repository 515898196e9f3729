using System.Windows;
using System.Xml.Serialization;
using JalvaDor.PaintObjects;
using JalvaDor.PaintObjects.Transfer;
using JalvaDor.Serializing;
using JalvaDor.Framework.Engine;
using JalvaDor.Framework.Extensions;

namespace JalvaDor
{
    /// <summary>
    /// The explicit values fix each drawing step to a stable number.
    /// </summary>
    public enum DrawWorFlow
    {
        /// <summary>
        /// Paint
        /// </summary>
        Paint = 0,

        /// <summary>
        /// Move
        /// </summary>
        Move = 1,

        /// <summary>
        /// Resize
        /// </summary>
        Resize = 2,
        /// <summary>
        /// Update
        /// </summary>
        Update = 3
    }
}
