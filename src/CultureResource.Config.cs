namespace JalvaDor
{
    public partial class CultureResource
    {
        /// <summary>
        /// The keys here are string literals equal to the property names. Editing the string, not
        /// renaming the property, changes which entry is read.
        /// </summary>
        public static string GLOB_CHART_PROPERTIES
        {
            get { return ResourceManager.GetString("GLOB_CHART_PROPERTIES", resourceCulture); }
        }

        public static string CONFIG_FORMULAS
        {
            get { return ResourceManager.GetString("CONFIG_FORMULAS", resourceCulture); }
        }

        public static string TOOLBAR_LINE_STUDY
        {
            get { return ResourceManager.GetString("TOOLBAR_LINE_STUDY", resourceCulture); }
        }
    }
}
