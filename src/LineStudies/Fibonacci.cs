/*
 * Fibonacci line study: a FibonacciBase with a FibonacciPolyline shape and a Fibonacci data
 * object, tagged StudyType.Fibonacci, plus a settings holder for its levels.
 */
using System.Collections.Generic;
using System.Windows;
using JalvaDor.Chart;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.Commands;
using JalvaDor.PriceStyles;

namespace JalvaDor.LineStudies {
    public partial class Fibonacci : FibonacciBase<FibonacciPolyline, Serialization.DataObjects.Fibonacci> {  
        public Fibonacci(string key, ChartPanel chartPanel) : base(key, chartPanel) {
            _studyType = StudyType.Fibonacci;
        }     
        
        /// <summary>
        /// Delegates to the shape; the reset itself happens in FibonacciPolyline.
        /// </summary>
        public void ResetFibonacciLines() {
            _shape.ResetFibonacciLines();
        }

        /// <summary>
        /// The levels and their line style, as a Fibonacci channel keeps them.
        /// </summary>
        public class FibonacciSettings {
            /// <summary>
            /// Keyed by level as a double, so each level appears once.
            /// </summary>
            public Dictionary<double, PaintObjects.FibonacciLine> Dictionary;
            public double FibonacciStrokeThickness = 1;
            public LinePattern FibonacciStrokeType;
            public bool IsCustomizedFibonacciColor;
        }
    }
}
