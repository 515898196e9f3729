namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Speed resistance lines: rays from the start point at thirds of the price range.
    /// </summary>
    public class SpeedLines : GeometryBase<PaintObjects.SpeedPolyline, Serialization.DataObjects.SpeedLines>
    {
        public SpeedLines(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _studyType = StudyType.SpeedLines;
        }
    }
}
