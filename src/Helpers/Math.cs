namespace JalvaDor.Helpers
{
    public static class Math
    {
        /// <summary>
        /// The level at <paramref name="percentage"/> of the way back from <paramref name="final"/>
        /// to <paramref name="initial"/>, as Fibonacci shapes compute their levels.
        /// </summary>
        public static double CalculateFibonacci(double initial, double final, double percentage)
        {
            double fibonacci = final + ((initial - final) * percentage);
            if (double.IsNaN(fibonacci) || double.IsInfinity(fibonacci))
            {
                fibonacci = double.IsNaN(initial) ? final : initial;
            }

            return fibonacci;
        }
    }
}
