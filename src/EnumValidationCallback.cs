using System.Collections.Generic;

namespace JalvaDor
{
    /// <summary>
    /// Gives the enum values a property may take.
    /// </summary>
    public delegate List<object> EnumValidationCallback();
}
