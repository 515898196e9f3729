/*
 * Serializable Fibonacci geometry studies that carry a list of FibonacciLine entries. Clone
 * extends the inherited memberwise copy so the copy gets its own list of separately cloned lines.
 */
using System;
using System.Collections.Generic;
namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Fibonacci base class
    /// </summary>
    [Serializable]
    public class FibonacciBase : GeometryBase
    {
        #region Fields

        private List<FibonacciLine> lines;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public FibonacciBase()
        {
            // Starts with an empty list so Clone can enumerate it; a Lines value set to null would
            // make Clone throw.
            this.Lines = new List<FibonacciLine>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the lines
        /// </summary>
        public List<FibonacciLine> Lines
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
            var fibonacciBase = base.Clone() as FibonacciBase;

            if (fibonacciBase != null)
            {
                // The inherited clone is memberwise and would otherwise share this list with the
                // source.
                fibonacciBase.Lines = new List<FibonacciLine>();

                foreach (var line in Lines)
                {
                    // Each line is cloned on its own, so edits to the copy's lines stay off the
                    // source.
                    fibonacciBase.Lines.Add(line.Clone() as FibonacciLine);
                }
            }

            return fibonacciBase;
        }

        #endregion
    }
}
