/*
 * Base for series painters: holds the series to draw, and its virtual paint methods do nothing and
 * report false.
 */
namespace Painting
{
    internal class SeriesPainterBase
    {
        internal JalvaDor.Series Source;
        public SeriesPainterBase(JalvaDor.Series series)
		{
            Source = series;
		}
        /// <summary>
        /// Lets a painter be pointed at a different series after construction.
        /// </summary>
        internal void SetSource(JalvaDor.Series source)
        {
            Source = source;
        }

        public virtual bool Paint()
		{
			return false;
		}
        public virtual bool Paint(object state)
        {
            return false;
        }
        public virtual void RemovePaint()
		{
		}
	}
}
