namespace JalvaDor
{
    public partial class ColorScheme
    {
        /// <summary>
        /// The start of the IDs of the user's colour schemes (besides a chart's own), which the
        /// lists of schemes leave out of their names.
        /// </summary>
        public const string AltColorSchPath = "AltColorScheme/";
    }
}
