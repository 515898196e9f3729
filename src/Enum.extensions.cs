using System;
using System.ComponentModel;
using System.Reflection;

namespace JalvaDor {
	public static class EnumExtender {
		/// <summary>
		/// Search the culture enum attribute value for current system culture
		/// </summary>
		/// <param name="_enum">The enumeration</param>
		/// <returns>Returns a value form the culture enum attribute</returns>
		public static String ToStringCulture(this Enum _enum) {
			// A combined flags value or an undefined number has no field of that name, so the
			// attribute lookup is skipped.
			var fieldInfo = _enum.GetType().GetField(_enum.ToString());
			if (fieldInfo == null)
				return _enum.ToString();
			var atts = (CultureEnumAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(CultureEnumAttribute));
			if (atts != null) {
				if (!String.IsNullOrEmpty(atts.Text))
					return atts.Text;
			}
			return _enum.ToString();
		}

		public static String ToStringDescription(this Enum _enum) {
			var fieldInfo = _enum.GetType().GetField(_enum.ToString());
			if (fieldInfo == null)
				return String.Empty;
			var atts = (CultureDescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(CultureDescriptionAttribute));
			if (atts != null) {
				if (!String.IsNullOrEmpty(atts.Description))
					return atts.Description;
			}
			// The culture description takes precedence; the standard DescriptionAttribute is only
			// consulted when it is absent or empty.
			var descAtts = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
			if (descAtts != null) {
				if (!String.IsNullOrEmpty(descAtts.Description))
					return descAtts.Description;
			}
			return String.Empty;
		}

		public static String ToShortName(this Enum _enum) {
			var fieldInfo = _enum.GetType().GetField(_enum.ToString());
			if (fieldInfo == null)
				return String.Empty;
			var atts = (CultureShortNameAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(CultureShortNameAttribute));
			if (atts != null) {
				if (!String.IsNullOrEmpty(atts.Description))
					return atts.Description;
			}
			return String.Empty;
		}
		/// <summary>
		/// Search the culture enum attribute for a value equals to value.
		/// </summary>
		/// <typeparam name="T">The enumeration type to search</typeparam>
		/// <param name="_enum">The enumeration value</param>
		/// <param name="value">The string to compare with Text property of the culture enum</param>
		/// <returns>The enumeration with a culture enum attribute that the Text field is equals to value</returns>
		public static T ParseFromCulture<T>(this T _enum, String value) {
			var type = _enum.GetType();
			T ret = default(T);
			// A null or empty label never matches and yields default(T), which for an enum is the
			// member with value zero, or plain 0 if none is defined.
			if (value == null) {
				return ret;
			} else {
				// GetFields on an enum type also returns the instance field value__, which has no
				// CultureEnumAttribute and so is skipped; only the named members can match.
				FieldInfo[] fieldInfos = type.GetFields();
				for (int i = 0; i < fieldInfos.Length; i++) {
					var fieldInfo = fieldInfos[i];
					var atts = (CultureEnumAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(CultureEnumAttribute));
					if (atts != null) {
						if (!String.IsNullOrEmpty(value)) {
							// Both sides are upper-cased under the current culture, so "buy"
							// matches a Text of "Buy". The first member in field order whose Text
							// matches wins when labels repeat.
							if (value.ToUpper().Equals(atts.Text.ToUpper())) {
								ret = (T)fieldInfo.GetValue(null);
								return ret;
							}
						}
					}
				}
				return ret;
			}
		}
	}
}
