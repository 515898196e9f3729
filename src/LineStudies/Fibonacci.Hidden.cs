namespace JalvaDor.LineStudies
{
    public partial class Fibonacci
    {
        /// <summary>
        /// Hidden maths of the logarithmic scale engine: whether the value is not a number.
        /// </summary>
        public static bool Ⴅ(double value, int a, int b)
        {
            return double.IsNaN(value);
        }
    }
}
