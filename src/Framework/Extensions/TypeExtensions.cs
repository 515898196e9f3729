namespace JalvaDor.Framework.Extensions
{
    using System;

  public static class TypeExtensions
  {
    public static object GetDefaultValue(this Type t)
    {
      // Value types get their zeroed instance, boxed; reference types and nullable types get null.
      return t.IsValueType ? Activator.CreateInstance(t) : null;
    }

    /// <summary>
    /// Whether <paramref name="t"/> derives from <paramref name="baseType"/>.
    /// </summary>
    public static bool HasBaseType(this Type t, Type baseType)
    {
      return t.IsSubclassOf(baseType);
    }

    /// <summary>
    /// Whether <paramref name="t"/> or a base type of it carries an attribute of
    /// <paramref name="attributeType"/>.
    /// </summary>
    public static bool HasAttribute(this Type t, Type attributeType)
    {
      return Attribute.IsDefined(t, attributeType);
    }
  }

}
