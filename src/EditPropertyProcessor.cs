using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace JalvaDor
{
    /// <summary>
    /// Called before a property's editor is shown: sets up the edit control, keeping each property
    /// of it that it changes, with its old value, in <paramref name="changedProps"/>.
    /// </summary>
    public delegate void EditPropertyProcessor(object editControl, PropertyDescriptor propDescriptor, IDictionary<PropertyInfo, object> changedProps);
}
