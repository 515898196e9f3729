using System.Windows;

namespace JalvaDor
{
    public partial class CultureResource
    {
        /// <summary>
        /// Puts the resource text in place of the captions of the form's content that are resource
        /// keys (<see cref="Utils.SetChildControlsCultureResource"/>).
        /// </summary>
        public static void TranslateForm(DependencyObject form, DependencyObject content)
        {
            Utils.SetChildControlsCultureResource(content);
        }

        public static string MENU_CHART_SYMBOL_CHANGE_SYMBOL
        {
            get { return ResourceManager.GetString("MENU_CHART_SYMBOL_CHANGE_SYMBOL", resourceCulture); }
        }

        public static string MENU_CHART_SYMBOL_CHANGE_SYMBOL_DES
        {
            get { return ResourceManager.GetString("MENU_CHART_SYMBOL_CHANGE_SYMBOL_DES", resourceCulture); }
        }

        public static string MENU_EXTERNAL_SETTINGS_CATEGORY
        {
            get { return ResourceManager.GetString("MENU_EXTERNAL_SETTINGS_CATEGORY", resourceCulture); }
        }
    }
}
