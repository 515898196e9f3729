/*
 * Supplies a description looked up by resource key in CultureResource each time Description is
 * read, so it follows the current UI culture.
 */
using System.ComponentModel;

namespace JalvaDor
{
    public class CultureShortNameAttribute : DescriptionAttribute
    {
        public override string Description
        {
            get { return CultureResource.ResourceManager.GetString(_resourceName); }
        }


        private readonly string _resourceName;

        public CultureShortNameAttribute(string resourceName)
        {
            _resourceName = resourceName;
        }
    }
}
