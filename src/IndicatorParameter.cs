using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;

using JalvaDor.Extensions;

namespace JalvaDor
{
	/// <summary>
	/// Metadata information about indicator's parameter.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("Name: {Name} Type: {ParameterType}")]
	public class IndicatorParameter : IEquatable<IndicatorParameter>
	{
		private const string DateFormat = "";

		private const string AlternateDateFormat = "";

		/// <summary>
		/// Initializes a new instance of the <see cref="IndicatorParameter"/> class.
		/// </summary>
		public IndicatorParameter()
		{
			// Fixes the defaults that hold before any setter runs: the label separator is ";",
			// names are empty rather than null, and the default value may be saved in the user
			// profile.
			LabelSeparator = ";";
			OwnerName = string.Empty;
			TwinParameter = false;
			Name = string.Empty;
			CanPersistDefault = true;
		}

		/// <summary>
		/// Gets or sets the enumeration where the item should be inserted after.
		/// If NULL then the item should be added at the end of enumeration.
		/// </summary>
		public ParameterType? InsertAfter { get; set; }

		private string name_;

		/// <summary>
		/// Gets or sets the name of the indicator's parameter.
		/// </summary>
		/// <value>The name of the indicator's parameter.</value>
		public string Name
		{
			get { return name_; }
			internal set { name_ = value; }
		}

		private List<IndicatorParameter> dependentParams_;

		/// <summary>
		/// Gets or sets an enumeration containing the names of all the dependent parameters.
		/// </summary>
		/// <value>The collection containing the names of all the dependent parameters.</value>
		public List<IndicatorParameter> DependentParams
		{
			get { return dependentParams_; }
			set
			{
				dependentParams_ = value;
				// Each child is linked back to this parameter, and IsDependantParam depends on
				// that link. Assigning null throws here. A child moved into another list keeps
				// pointing at the last root that took it.
				foreach (var p in dependentParams_)
					p.RootParam = this;
			}
		}

		private ParameterType parameterType_;

		/// <summary>
		/// Gets or sets the parameter type.
		/// </summary>
		public ParameterType ParameterType
		{
			get { return parameterType_; }
			internal set { parameterType_ = value; }
		}

		private Type valueType_;

		/// <summary>
		/// Gets the type of the parameter's value.
		/// </summary>
		public Type ValueType
		{
			get { return valueType_; }
			internal set
			{
				// Rebuilding the converter is skipped when the type is unchanged.
				if (valueType_ == value) return;
				valueType_ = value;
				SetLabelValueConverter();
			}
		}

		/// <summary>
		/// Gets or sets the default value of the parameter.
		/// </summary>
		public object DefaultValue
		{
			// Returns a copy, never the stored object, so callers can change the result without
			// altering the stored default. The copy is shallow per field: a field whose value
			// implements ICloneable is cloned, any other field is copied as is, so reference
			// fields that are not cloneable stay shared with the stored default.
			get
			{
				// Strings are immutable and need no copy. A stored default of null makes this line
				// throw.
				if (ValueType == typeof(string))
					return defaultValue_.ToString();

				// ValueType must have a public parameterless constructor (value types always do);
				// otherwise CreateInstance throws. Fields are copied by reflection, including
				// private ones, so the copy matches the stored default field by field.
				var v = Activator.CreateInstance(ValueType);

				var fields = v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				
				for (int i = 0; i < fields.Length; ++i)
				{
					var @field = fields[i];
					var clonable = @field.GetValue(defaultValue_) as ICloneable;

					if (clonable != null)
						@field.SetValue(v, clonable.Clone());
					else
						@field.SetValue(v, @field.GetValue(defaultValue_));
				}

				return v;
			}
			set
			{
				// The stored default is passed as the fallback, so for LineConfig a partial string
				// is filled in from the previous default rather than from nothing.
				// ConvertParameterValue reads value.GetType(), so assigning null throws.
				defaultValue_ = ConvertParameterValue(value, defaultValue_);
			}
		}

		private object defaultValue_;

		private bool canPersistDefault_;

		/// <summary>
		/// Gets or sets a value indicating whether default value of parameter is be saved in user profile.
		/// </summary>
		public bool CanPersistDefault
		{
			get { return canPersistDefault_; }
			set { canPersistDefault_ = value; }
		}

		private PropertyInfo boundProperty_;

		/// <summary>
		/// Gets or sets the type's member that represents parameter.
		/// </summary>
		/// <value>The type's member that represents parameter.</value>
		public PropertyInfo BoundProperty
		{
			get { return boundProperty_; }
			internal set { boundProperty_ = value; }
		}

		private bool twinParameter_;

		/// <summary>
		/// Gets or sets a value indicating whether the paramter has twin parameter from which is inherited.
		/// </summary>
		public bool TwinParameter
		{
			get { return twinParameter_; }
			internal set { twinParameter_ = value; }
		}

		private string _labelFormat;

		/// <summary>
		/// Gets or sets the format string that is used to convert values to strings.
		/// </summary>
		/// <value>The format string.</value>
		public string LabelFormat
		{
			get { return _labelFormat; }
			set
			{
				if (_labelFormat == value) 
					return;
				
				_labelFormat = value;
				SetLabelValueConverter();
			}
		}

		private bool showInLabel_;

		/// <summary>
		/// Gets or sets a value indicating whether the parameter should be shown in label.
		/// </summary>
		public bool ShowInLabel
		{
			get { return showInLabel_; }
			set { showInLabel_ = value; }
		}

		/// <summary>
		/// Gets or sets the name of the object (indicator, trading card or any object that holds parameters) that owns this parameter.
		/// </summary>
		/// <value>The name of the object that owns this parameter</value>
		public string OwnerName
		{
			get { return ownerName_; }
			internal set { ownerName_ = value; }
		}

		private string ownerName_;

		private string labelSeparator_;

		/// <summary>
		/// Gets or sets the label separator. Once the value of the parameter is represented as string it uses the separator to any other value of same parameter.
		/// The default value is ";".
		/// </summary>
		public string LabelSeparator
		{
			get { return labelSeparator_; }
			set { labelSeparator_ = value; }
		}

		private string category_;

		/// <summary>
		/// Gets or sets the category of the parameter.
		/// </summary>
		public string Category
		{
			get { return category_; }
			set { category_ = value; }
		}

		private UITypeEditor editor_;

		/// <summary>
		/// Gets or sets the editor used to edit the parameter's value.
		/// </summary>
		public UITypeEditor Editor
		{
			get { return editor_; }
			set { editor_ = value; }
		}

		private TypeConverter converter_;

		/// <summary>
		/// Gets or sets the converter that handles parameter type conversions.
		/// </summary>
		public TypeConverter Converter
		{
			get { return converter_; }
			set { converter_ = value; }
		}

		private NumericalRange range_;

		/// <summary>
		/// Gets or sets the range that contains min and max values of numerical parameter type.
		/// </summary>
		public NumericalRange Range
		{
			get { return range_; }
			set { range_ = value; }
		}

		private EnumValidationMakerCallback enumValidator_;

		/// <summary>
		/// Gets or sets the enum validator. For every range of values the validator returns numerical value that is applied to that range.
		/// </summary>
		public EnumValidationMakerCallback EnumValidator
		{
			get { return enumValidator_; }
			set { enumValidator_ = value; }
		}

		private EnumValidationMakerCallback lineConfigDrawingValidator_;

		/// <summary>
		/// Gets or sets the line config drawing validator which is used to change the possible draw types of a line config depending on other parameters.
		/// </summary>
		public EnumValidationMakerCallback LineConfigDrawingValidator
		{
			get { return lineConfigDrawingValidator_; }
			set { lineConfigDrawingValidator_ = value; }
		}

		private EnumValidationCallback scaleLabelModeValidator_;

		/// <summary>
		/// Gets or sets the ScaleMode validator.
		/// </summary>
		public EnumValidationCallback ScaleLabelModeValidator
		{
			get { return scaleLabelModeValidator_; }
			set { scaleLabelModeValidator_ = value; }
		}

		private EditPropertyProcessor beginEditProcessor_;

		/// <summary>
		/// Gets or sets the edit property processor. It's called before the paramer's editor is shown.
		/// </summary>
		public EditPropertyProcessor BeginEditProcessor
		{
			get { return beginEditProcessor_; }
			set { beginEditProcessor_ = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is root param.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is root param; otherwise, <c>false</c>.
		/// </value>
		public bool IsRootParam
		{
			get { return DependentParams != null; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is dependant param.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is dependant param; otherwise, <c>false</c>.
		/// </value>
		public bool IsDependantParam
		{
			get { return RootParam != null; }
		}

		private IndicatorParameter rootParam_;

		/// <summary>
		/// Gets the root param.
		/// </summary>
		/// <value>The root param.</value>
		public IndicatorParameter RootParam
		{
			get { return rootParam_; }
			private set { rootParam_ = value; }
		}

		private ValidationCallback isVisible_;

		/// <summary>
		/// Gets or sets the callback that determines whether the parameter is visible for the specified config.
		/// </summary>
		public ValidationCallback IsVisible
		{
			// Builds the default callback on first read and keeps it, so later reads return the
			// same delegate.
			get { return isVisible_ = isVisible_ ?? new ValidationCallback(IsVisibleByDefault); }
			set { isVisible_ = value; }
		}

		private bool IsVisibleByDefault(IndicatorConfig config, IndicatorParameter parameter)
		{
			// Visibility climbs the hierarchy. A parameter with no root, or whose root has no
			// root, counts as visible; otherwise the answer comes from the root's callback,
			// evaluated against the grandparent.
			return parameter == null ? true
				: RootParam == null ? true
				: RootParam.RootParam == null ? true
				: RootParam.IsVisible(config, RootParam.RootParam);
		}

		private ParameterType? aliasParameterType_;

		/// <summary>
		/// Gets or sets the alias parameter type.
		/// </summary>
		public ParameterType? AliasParameterType
		{
			get { return aliasParameterType_; }
			internal set { aliasParameterType_ = value; }
		}

		private ValidationCallback configValidation_;

		/// <summary>
		/// Gets or sets the config validation.
		/// </summary>
		public ValidationCallback ConfigValidation
		{
			get { return configValidation_; }
			set { configValidation_ = value; }
		}
		
		private bool readOnly_;

		/// <summary>
		/// Gets or sets a value indicating whether the parameter is read only.
		/// </summary>
		public bool ReadOnly
		{
			get { return readOnly_; }
			set { readOnly_ = value; }
		}

		private string text_;

		/// <summary>
		/// Gets or sets the message shown on the read only screen.
		/// </summary>
		public string Text
		{
			get { return text_; }
			set { text_ = value; }
		}

		private string description_;

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description
		{
			get { return description_; }
			set { description_ = value; }
		}

		private Func<IndicatorParameter, object, string> labelTextCustomizer_;

		/// <summary>
		/// Gets or sets the custom label text customizer.
		/// </summary>
		public Func<IndicatorParameter, object, string> LabelTextCustomizer
		{
			get { return labelTextCustomizer_; }
			set { labelTextCustomizer_ = value; }
		}

		private EnumValidationMakerCallback showScaleMarkerValidator_;

		/// <summary>
		/// Gets or sets the show scale marker validator. Use it to alter the "Show Scale Marker" validity in the profile.
		/// </summary>
		public EnumValidationMakerCallback ShowScaleMarkerValidator
		{
			get { return showScaleMarkerValidator_; }
			set { showScaleMarkerValidator_ = value; }
		}

		private bool autoOpenEditor_;

		/// <summary>
		/// Gets or sets a value indicating whether the parameter editor should open when shown.
		/// </summary>
		public bool AutoOpenEditor
		{
			get { return autoOpenEditor_; }
			set { autoOpenEditor_ = value; }
		}

		/// <summary>
		/// Determines whether the specified <see cref="JalvaDor.IndicatorParameter"/> is equal to the current <see cref="JalvaDor.IndicatorParameter"/>.
		/// </summary>
		/// <param name='other'>The <see cref="JalvaDor.IndicatorParameter"/> to compare with the current <see cref="JalvaDor.IndicatorParameter"/>.</param>
		/// <returns><c>true</c> if the specified <see cref="JalvaDor.IndicatorParameter"/> is equal to the current
		/// <see cref="JalvaDor.IndicatorParameter"/>; otherwise, <c>false</c>.</returns>
		public bool Equals(IndicatorParameter other)
		{
			// Two parameters are equal when their name, parameter type and owner name all match.
			// GetHashCode uses the same three values, so hashing stays consistent with equality.
			// Passing null throws.
			return other.Name == Name && other.ParameterType == ParameterType
				? OwnerName == other.OwnerName : false;
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="JalvaDor.IndicatorParameter"/>.
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param><filterpriority>2</filterpriority>
		public override bool Equals(object obj)
		{
			// Rejects null and objects that are not IndicatorParameter before the typed overload
			// runs.
			if (!(obj as IndicatorParameter is IndicatorParameter))
				return false;

			return Equals((IndicatorParameter)obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// Concatenation can make different triples hash alike, for example "ab"+"c" and
			// "a"+"bc". That only affects hash distribution, since Equals still compares each
			// field.
			return (Name + ParameterType + OwnerName).GetHashCode();
		}

		/// <summary>
		/// Converts the parameter value to a value compatible with this parameter.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted parameter value.</returns>
		public object ConvertParameterValue(object value, object defaultValue = null)
		{
			// The branch order matters: an IndicatorType value is kept as is before ValueType is
			// consulted, and a null ValueType returns the input unchanged. value must not be null,
			// since GetType is called on it first.
			if (value.GetType() == typeof(IndicatorType))
			{
				value = (IndicatorType)value;
			}
			else if (ValueType == null)
			{
				return value;
			}
			else if (ValueType.IsEnum)
			{
				// Enum.Parse accepts the member name or its numeric text; unknown text throws
				// rather than falling back to a default.
				value = Enum.Parse(ValueType, value.ToString());
			}
			else if (ValueType == typeof(System.DateTime))
			{
				DateTime dateTime;
				
				var result = value.ToString();
				// Tries DateFormat, then AlternateDateFormat, both with the invariant culture, and
				// only then a culture-dependent TryParse. Text that none of them accept becomes
				// DateTime.MinValue instead of raising an error.
				if (DateTime.TryParseExact(result, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime)
					|| DateTime.TryParseExact(result, AlternateDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime)
					|| DateTime.TryParse(result, out dateTime))
				{
					value = dateTime;
				}
				else
				{
					value = DateTime.MinValue;
				}
			}
			else if (ValueType == typeof(LineConfig))
			{
				// A value that is already a LineConfig is kept; any other value goes through its
				// string form, with defaultValue as the base.
				if (value.GetType() != typeof(LineConfig))
					value = LineConfig.FromString(value.ToString(), (LineConfig)defaultValue);
			}
			else if (ValueType == typeof(ScaleConfig) && value.GetType() != typeof(ScaleConfig))
			{
				value = ScaleConfig.FromString(value.ToString());
			}
			else if (ValueType != null)
			{
				// The value changes only when the type's converter reports it can convert to
				// ValueType; otherwise the input is returned unchanged. Numeric text is read in the
				// current culture, its decimal separator, whichever it was written with, made that
				// culture's (FormatDefinition.ReplaceDecimalSeparator, as the saved studies and
				// defaults are written).
				if (ValueType == typeof(double) && value is string)
					value = FormatDefinition.ReplaceDecimalSeparator((string)value);
				var converter = TypeDescriptor.GetConverter(ValueType);
				if (converter.CanConvertTo(ValueType))
					value = converter.ConvertTo(null, System.Globalization.CultureInfo.CurrentCulture, value, ValueType);
			}

			return value;
		}

		/// <summary>
		/// Gets the label text from specified custom value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>
		/// The text label.
		/// </returns>
		public string GetLabelText(object value)
		{
			// A customizer, if set, fully replaces the converter. Without one, ValueType must have
			// been assigned, because labelValueConverter_ is set only by SetLabelValueConverter.
			return LabelTextCustomizer != null ? LabelTextCustomizer(this, value) : labelValueConverter_.ConvertTo(value, typeof(string)).ToString();
		}

		private void SetLabelValueConverter()
		{
			// Called whenever ValueType or LabelFormat changes, so a double converter always holds
			// the current format. For example, with LabelFormat "F2" the value 3.14159 is shown as
			// "3.14".
			if (ValueType == typeof(double))
				labelValueConverter_ = new CustomDoubleConverter(LabelFormat);
			else
				labelValueConverter_ = TypeDescriptor.GetConverter(ValueType);
		}

		private sealed class CustomDoubleConverter : TypeConverter
		{
			public CustomDoubleConverter(string format)
			{
				format_ = format;
			}

			private string format_;

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				var v = Convert.ToDouble(value);

				return v.ToString(format_);
			}
		}

		private TypeConverter labelValueConverter_;
	}
}
