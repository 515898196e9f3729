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
    }
}
