namespace JalvaDor
{
    /// <summary>
    /// The captions the ruler and the variometer name that no other part declares.
    /// </summary>
    public partial class CultureResource
    {
        public static string LINE_STUDY_MENU_REMOVE_LINE_STUDY
        {
            get { return ResourceManager.GetString("LINE_STUDY_MENU_REMOVE_LINE_STUDY", resourceCulture); }
        }

        public static string MENU_LINE_STUDY_REMOVE
        {
            get { return ResourceManager.GetString("MENU_LINE_STUDY_REMOVE", resourceCulture); }
        }
    }
}
