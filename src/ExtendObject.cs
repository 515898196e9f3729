using System;
using System.Collections.Generic;
using System.Reflection;

namespace JalvaDor
{
    public static class ExtendObject
    {
        #region LastValue

        /// <summary>
        /// Returns the last value, if no values it returns the default empty value
        /// </summary>
        public static double LastValue(this IList<double> list, double defaultEmptyValue = double.NaN)
        {
            // An empty list returns the default, NaN unless given; a null list throws.
            if (list.Count <= 0) return defaultEmptyValue;
            return list[list.Count - 1];
        }
        #endregion

        #region DeepCopy Method for Chart Objects

        /// <summary>
        /// Creates a new instance of the object's type and fills its fields, cloning the values that implement ICloneable and copying the others.
        /// Strings and value types are returned as they are.
        /// </summary>
        /// <param name="obj">variant typed object for whom a Deep Copy is requested</param>
        /// <returns>Deep copy of the object requested</returns>
        public static object DeepCopy(this Object obj)
        {
            Object clonedObj = null;

            // A null obj throws here.
            var t = obj.GetType();

            if (t == typeof(string))
                return ((string)obj).Clone();

            if (t.IsValueType)
                return obj;

            // Create a new instance of the Type and get its fields
            clonedObj = Activator.CreateInstance(t);
            // Only fields declared on this type are read; private fields of base classes are not
            // copied.
            var fields = clonedObj.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var field in fields)
            {
                // Non-cloneable reference fields are shared with the source, not copied, so the
                // copy is deep only as far as each field's Clone goes.
                var cloneableObj = field.GetValue(obj) as ICloneable;
                if (cloneableObj != null)
                {
                    field.SetValue(clonedObj, cloneableObj.Clone());
                }
                else
                {
                    field.SetValue(clonedObj, field.GetValue(obj));
                }
            }
            return clonedObj;
        }

        #endregion
    }
}
