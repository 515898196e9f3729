namespace JalvaDor.PaintObjects
{
    public static class DataBindingExtensions
    {
        /// <summary>
        /// Hidden nested type: the hit-test flag of <see cref="DrawingFigure"/>.
        /// </summary>
        public struct Ⴍ
        {
            public bool Ⴅ;
        }
    }
}
