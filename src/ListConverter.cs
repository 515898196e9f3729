/*
 * Offers a fixed set of values as the only allowed choices for a property.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JalvaDor
{
  public class ListConverter<T> : TypeConverter {
    private IList<T> _values;
    public ListConverter(IList<T> values) {
      // Copies the values, so later changes to the caller's list do not alter the choices.
      _values = new List<T>(values);
    }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      // True forbids entering values outside the list.
      return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return new StandardValuesCollection(_values.ToArray());
    }
  }
}
