using System;
using System.ComponentModel;
namespace JalvaDor
{        /// <summary>
/// Attribute used to associate a string from the culture specific
/// string resource file (using a resource key) with it's enumerated value.
/// </summary>
/// <remarks>
/// <para>
/// See http://www.developer.com/net/csharp/article.php/3526826/
/// NET-for-Nerds-Enhancing-Enum-Structure-Using-Type-Converters-
/// to-Handle-Localization.htm for more information about this 
/// class.
/// </para>
/// </remarks>
public class CultureNameAttribute : DisplayNameAttribute
    {
    private readonly string _resourceName;


    /// <summary>
    /// Get the DisplayName for this enumerated value where the DisplayName is retrieved from
    /// a the resources in a culture specific satellite assembly.
    /// </summary>
    public override string DisplayName
    {
        get
        {
            // The lookup happens on every read, so the name follows the current UI culture at the
            // time of the read. A key that is missing from the resources yields null.
            return CultureResource.ResourceManager.GetString(_resourceName);
        }
    }


               /// <summary>
        /// Constructor
        /// </summary>
        public CultureNameAttribute(string resourceName)
    {
        // This stores the resource key, not the text, so changing the culture later still changes
        // the displayed name.
        _resourceName = resourceName;
    }
    }
}
