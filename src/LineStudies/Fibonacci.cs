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
        /// Passes straight to the shape, which must already exist before this is called.
        /// </summary>
        public void ResetFibonacciLines() {
            _shape.ResetFibonacciLines();
        }
    }
}
