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
  }

}
