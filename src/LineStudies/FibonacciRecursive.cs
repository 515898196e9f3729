/*
 * Fibonacci recursive line study built on the shared Fibonacci base, which it pairs with the
 * recursive polyline shape and its serialization data object. The class itself only sets its study
 * type and its display name.
 */
using System.Windows;
using JalvaDor.Framework;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Translation of ADAM fibonacci recursive study.
    /// </summary>
    public class FibonacciRecursive : FibonacciBase<FibonacciPolylineRecursive, JalvaDor.Serialization.DataObjects.FibonacciRecursive>        
    {
        public override string Name
        {
            get 
            {
                // The name joins the localized abbreviation and CountByType with one space, so a
                // count of 2 yields the abbreviation followed by " 2".
                return string.Format("{0} {1}", CultureResource.MENU_DRAWING_FIBONACCI_RECURSIVE_ABBREV, CountByType);
            }
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public FibonacciRecursive(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _studyType = StudyType.FibonacciRecursive;
        }
    }
}
