using System;
using System.Collections.Generic;
namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Defines the GannFan object used in serialization
    /// </summary>
    [Serializable]
    public class GannFan : GeometryBase
    {
        #region Fields

        private List<GannFanLine> lines;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public GannFan()
        {
            // Starts with an empty list so a new fan can be iterated or cloned without a null
            // check.
            Lines = new List<GannFanLine>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the lines
        /// </summary>
        public List<GannFanLine> Lines
        {
            get { return lines; }
            set { lines = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Object cloning
        /// </summary>
        /// <returns>The clone object</returns>
        public override object Clone()
        {
            // The base clone copies the points; the list must be rebuilt afterwards, because the
            // memberwise copy would leave both objects sharing one list.
            var gannFan = base.Clone() as GannFan;

            if (gannFan != null)
            {
                gannFan.Lines = new List<GannFanLine>();

                // Throws if Lines was set to null; each line is cloned so edits to the copy never
                // reach the original.
                foreach (var line in Lines)
                {
                    gannFan.Lines.Add(line.Clone() as GannFanLine);
                }
            }

            return gannFan;
        }

        #endregion
    }
}
