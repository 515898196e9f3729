namespace JalvaDor.Framework.Extensions
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    public static class LinqExtensions
    {
        // Sample Standard Deviation
        // Calculates the difference of each data point from the calculated mean, squares the result of 
        // that, adds it to the sum of the previous values, after going through all the data points this 
        // total is divided by the count of items -1 (to get "n-1" degrees of freedom), and finally the 
        // square root of the entire result is taken to complete the operation
        public static double StdDev(this IEnumerable<double> values)
        {
            // With one value the divisor is zero and the result is NaN; with no values Average
            // throws.
            return StdDev(values, values.Count() - 1);
        }

        // Population Standard Deviation
        // This should mean that the dataset is also the population, where standard deviation is 
        // calculated by doing all the same things as above, except instead of dividing by "n-1" 
        // the sum of the squared differences is divided by n
        public static double StdDevP(this IEnumerable<double> values)
        {
            return StdDev(values, values.Count());
        }

        // Calculates Sample Standard Deviation (when divisor=n-1) and Population Standard Deviation (when divisor=n)
        private static double StdDev(IEnumerable<double> values, int divisor)
        {
            // The sequence is enumerated three times, so a lazy source is re-evaluated each time.
            var average = values.Average();
            var sum = values.Sum(v => (v - average) * (v - average));
            // Example: values 2, 4, 6 give mean 4 and squared sum 8; sample is sqrt(8/2) = 2,
            // population is sqrt(8/3) ≈ 1.63.
            return Math.Sqrt(sum / divisor);
        }

        /// <summary>
        /// Obfuscator scratch table, read and written by the CultureResource getters.
        /// </summary>
        internal static readonly byte[] ႨႨ = new byte[246];
    }
}
