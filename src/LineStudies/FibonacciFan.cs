namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Fibonacci fan: rays from the start point through the retracement levels of the range.
    /// </summary>
    public class FibonacciFan : FibonacciBase<PaintObjects.FibonacciPolylineFan, Serialization.DataObjects.FibonacciFan>
    {
        public FibonacciFan(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _studyType = StudyType.FibonacciFan;
        }
    }
}
