/*
 * Bundles a series bar, a tick and an update event type into one object whose properties stay
 * settable.
 */
namespace JalvaDor
{
    internal sealed class FormulaBarsToUpdate
    {

        /// <summary>
        /// Stores the arguments as given, without null checks.
        /// </summary>
        public FormulaBarsToUpdate(ISeriesBar bar, ITick tick, SeriesUpdateEventType updateType)
        {
            Bar = bar;
            Tick = tick;
            UpdateType = updateType;
        }

        public SeriesUpdateEventType UpdateType { get; set; }
        public ISeriesBar Bar { get; set; }
        public ITick Tick { get; set; }
    }
}
