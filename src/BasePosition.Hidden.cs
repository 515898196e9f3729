namespace JalvaDor
{
    public abstract partial class BasePosition
    {
        /// <summary>
        /// Carries a single integer Tag that nothing in this part sets or reads.
        /// </summary>
        public class ChartPoint
        {
            public int Tag;
        }
    }
}
