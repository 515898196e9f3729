namespace JalvaDor
{
    public partial class CultureResource
    {
        public static string MENU_MARKERS_CATEGORY
        {
            // With resourceCulture null, GetString uses CurrentUICulture; a missing key returns
            // null.
            get { return ResourceManager.GetString("MENU_MARKERS_CATEGORY", resourceCulture); }
        }

        public static string HELP_KEY_ALTER_COLOR_SCHEME_CONTROL
        {
            get { return ResourceManager.GetString("HELP_KEY_ALTER_COLOR_SCHEME_CONTROL", resourceCulture); }
        }
    }
}
