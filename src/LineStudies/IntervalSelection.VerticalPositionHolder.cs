namespace JalvaDor.LineStudies
{
    public partial class IntervalSelection
    {
        /// <summary>
        /// Where a vertical line shows its price.
        /// </summary>
        public class VerticalPositionHolder
        {
            public VerticalPosition VerticalPosition;
        }
    }
}
