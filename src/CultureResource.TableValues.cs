namespace JalvaDor
{
    public partial class CultureResource
    {
        public static string MENU_MARKERS_CATEGORY
        {
            get { return ResourceManager.GetString("MENU_MARKERS_CATEGORY", resourceCulture); }
        }
    }
}
