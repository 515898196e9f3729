using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
namespace JalvaDor
{                
        /// <summary>
/// Provides a type converter to convert enum values to and from
/// culture specific string representations that are retrieved from
/// a strings resource file.
/// </summary>
/// <remarks>
/// <para>
/// See http://www.developer.com/net/csharp/article.php/3526826/
/// NET-for-Nerds-Enhancing-Enum-Structure-Using-Type-Converters-
/// to-Handle-Localization.htm for more information about this 
/// class.
/// </para>
/// </remarks>
public class CultureEnumConverter : EnumConverter
{
    /// <summary>
        /// Constructor
        /// </summary>
        public CultureEnumConverter(Type enumType)
    : base(enumType)
    {
        _enumType = enumType;
    }

    /// <summary>
        /// Returns whether this converter can convert an object of the specified type.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
            return (sourceType == typeof(string));
    }

    /// <summary>
    /// Convert string to enum
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
        object value)
    {
        if (value != null)
        {
            if (value.ToString() != string.Empty)
            {
                FieldInfo[] fields = _enumType.GetFields();

                foreach (FieldInfo fieldInfo in fields)
                {
                    // Only fields marked with CultureEnumAttribute take part. The
                    // compiler-generated value__ field carries no attribute and is skipped.
                    var attributes = Attribute.GetCustomAttribute(fieldInfo, typeof(CultureEnumAttribute)) as CultureEnumAttribute;
                    if (attributes != null)
                    {
                        if (String.Equals(value.ToString(), attributes.Text, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // The first field whose localized text matches, ignoring case in the
                            // current culture, wins. Its declared name is then parsed, so two
                            // fields with the same text resolve to the earlier one.
                            return TryEnumParse(_enumType, fieldInfo.Name);
                        }
                    }
                }

                // When no localized text matches, the input is tried as a member name or number,
                // so "Red" and "3" both still parse.
                return TryEnumParse(_enumType, value.ToString());
            }

            // Empty input gives an empty string rather than an enum value, so callers must check
            // the type of the result.
            return string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Convert string to enum
    /// </summary>
    public T ConvertFrom<T>(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
        object value) where T : struct
    {
        T enumResult = default(T);
        T enumValue = default(T);
        if (value != null)
        {
            if (value.ToString() != string.Empty)
            {
                FieldInfo[] fields = _enumType.GetFields();

                foreach (FieldInfo fieldInfo in fields)
                {
                    var attributes = Attribute.GetCustomAttribute(fieldInfo, typeof(CultureEnumAttribute)) as CultureEnumAttribute;
                    if (attributes != null)
                    {
                        // Matching here does not stop at the first hit, so when several fields
                        // share the same text the last one is returned.
                        if (String.Equals(value.ToString(), attributes.Text, StringComparison.CurrentCultureIgnoreCase))
                        {
                            Enum.TryParse<T>(fieldInfo.Name, true, out enumValue);
                        }
                    }
                }

                // When nothing matches, default(T) is returned, which is the member with value 0
                // if one exists.
                return enumValue;
            }

            return enumResult;
        }
        else
        {
            return enumResult;
        }
    }

    /// <summary>
    /// Can convert to specified destination type ?
    /// </summary>
    /// <param name="context"></param>
    /// <param name="destinationType"></param>
    /// <returns></returns>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        return (destinationType == typeof(string));
    }


    /// <summary>
    /// Convert enum to culture specific string representation of enum (from strings resource file)
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
        object value, Type destinationType)
    {
        // GetName returns null for a value with no named member, such as a combination of flags.
        // Such a value is shown by its default string form.
        string name = Enum.GetName(_enumType, value);
        if (name == null)
        {
            return value.ToString();
        }
        FieldInfo fi = _enumType.GetField(name);
        CultureEnumAttribute attributes = (CultureEnumAttribute)Attribute.GetCustomAttribute(fi, typeof(CultureEnumAttribute));
        if (attributes is CultureEnumAttribute)
        {
            if (string.IsNullOrEmpty(attributes.Text))
            {
                // An empty or null localized text falls back to the member name, so the display
                // never shows a blank.
                return value.ToString();
            }
            else
            {
                return attributes.Text;
            }
        }
        else
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// Get the standard values list
    /// </summary>
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        object val = null;
        EnumValidationCallback enumValidationCallback = null;
        List<object> enumValues = new List<object>();
        // This looks up a non-public instance method with an explicit-interface-style name on the
        // edited object. If the object has no such method, the base list of all enum values is
        // used.
        MethodInfo methodInfo = context.Instance.GetType().GetMethod(
            "System.ComponentModel.EnumConverter.IEnumeratorHelper" + ".EnumValidationCallbackElementAt" + "<int>",
            BindingFlags.NonPublic | BindingFlags.Instance);
        if (methodInfo != null)
        {
            // The property descriptor is passed so the object can narrow the allowed values per
            // property.
            val = methodInfo.Invoke(context.Instance, new object[] { context.PropertyDescriptor });
            if (val is EnumValidationCallback)
            {
                enumValidationCallback = val as EnumValidationCallback;
            }
        }
        if (enumValidationCallback is EnumValidationCallback)
        {
            foreach (object enumValue in enumValidationCallback())
            {
                enumValues.Add(enumValue);
            }
        }
        else
        {
            foreach (object enumValue in base.GetStandardValues(context))
            {
                enumValues.Add(enumValue);
            }
        }

        return new StandardValuesCollection(enumValues.ToArray());
    }

    /// <summary>
    /// Try to parse the enum value
    /// </summary>
    private object TryEnumParse(Type type, string value, bool ignoreCase = true)
    {
        object result = null;
        try
        {
            // Parsing ignores case by default. Any failure is logged and turns into a null result
            // instead of an exception.
            result = Enum.Parse(type, value, ignoreCase);
        }
        catch (Exception ex)
        {
            Logger.WriteEntry(ex);
        }

        return result;
    }

    private Type _enumType;
    }
}
