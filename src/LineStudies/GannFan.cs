namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Gann's fan: rays from the start point at the ratios of its shape, 1/8 to 8/1.
    /// </summary>
    public class GannFan : GeometryBase<PaintObjects.GannFanPolyline, Serialization.DataObjects.GannFan>
    {
        public GannFan(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _studyType = StudyType.GannFan;
        }
    }
}
