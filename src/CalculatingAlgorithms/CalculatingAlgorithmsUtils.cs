namespace JalvaDor.CalculatingAlgorithms
{
    /// <summary>
    /// Calculating algorithm utils
    /// </summary>
    public static class CalculatingAlgorithmsUtils
    {
        /// <summary>
        /// Shifts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="percentage">The percentage.</param>
        public static double Shift(double value, double percentage)
        {
            // A zero percentage returns the value unchanged. Otherwise 200 shifted by 10 gives 200
            // + 20 = 220, and a negative percentage shifts down.
            return percentage == 0
                ? value
                : value + (value * percentage / 100);
        }

        /// <summary>
        /// Calculates a factorial of number.
        /// </summary>
        /// <param name="value">The value.</param>
        public static int Factorial(int value)
        {
            // Zero and negative inputs return 1. The result overflows int above 12 (13! exceeds
            // int.MaxValue), and without a checked context it wraps silently.
            return value <= 1
                ? 1
                : value * Factorial(value - 1);
        }

        /// <summary>
        /// Percentages the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="percent">The percent.</param>
        public static double Percentage(double value, double percent)
        {
            // Returns percent of value, e.g. 10 percent of 250 gives 2.5 * 10 = 25.
            return (value / 100) * percent;
        }
    }
}
