using System.Collections.Generic;

namespace JalvaDor
{
    /// <summary>
    /// Gives the enum values that an edited object allows for a property.
    /// </summary>
    public delegate List<object> EnumValidationCallback();
}
