/*
 * Holds an editable configuration for one chart indicator: the ordered list of parameters
 * currently shown, plus a value for each parameter. A config is built either from a live
 * Indicator, whose parameter values are cloned in, or from an indicator type, whose static
 * parameter table and default values fill it. Visibility callbacks receive the config itself, so
 * UpdateIndicatorConfig re-filters the list after values change, then validates and reorders it by
 * each parameter's InsertAfter. ApplyConfig pushes values and line styles back into a target
 * indicator and recalculates its panel. CreateDefaultData and RestoreDefaultParameters convert
 * persistable parameters to and from stored defaults.
 */
namespace JalvaDor
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using System.Windows.Media;

	using JalvaDor.Extensions;
	using JalvaDor.Framework.Extensions;
	using JalvaDor.Indicators;
	using JalvaDor.Interfaces;
	using JalvaDor.UserSettings.Defaults;

	using DataIndicator = JalvaDor.Serialization.DataObjects.Indicator;
	using DataIndicatorParameter = JalvaDor.Serialization.DataObjects.IndicatorParameter;

	[TypeConverter(typeof(IndicatorObjectConverter))]
	public partial class IndicatorConfig : IEquatable<IndicatorConfig>, IDefaultConvertible<DataIndicator>
	{
		/// <summary>
		/// Current value per parameter. It can also hold parameters that are hidden and so absent
		/// from _parameters, because the load and restore steps assign values for hidden items too.
		/// </summary>
		private Dictionary<IndicatorParameter, object> _values = new Dictionary<IndicatorParameter, object>();

		#region Members

		/// <summary>
		/// Visible parameters only, in display order after SortParameters.
		/// </summary>
		private List<IndicatorParameter> _parameters = new List<IndicatorParameter>();
		private string _errorMessage;
		private IndicatorType _indicatorType;
		private Indicator _source;
		private IndicatorParameter _invalidParameter;

		#endregion
		#region Properties

		[Browsable(false)]
		public List<IndicatorParameter> Parameters
		{
			get
			{
				return this._parameters;
			}
		}

		[Browsable(false)]
		public Indicator Source
		{
			get
			{
				return this._source;
			}
			set
			{
				this._source = value;
			}
		}

		[Browsable(false)]
		public IndicatorParameter InvalidParameter
		{
			get
			{
				return this._invalidParameter;
			}
			private set
			{
				this._invalidParameter = value;
			}
		}

		[Browsable(false)]
		public string ErrorMessage
		{
			get
			{
				return this._errorMessage;
			}
			internal set
			{
				this._errorMessage = value;
			}
		}

		public object this[IndicatorParameter param]
		{
			get
			{
				return this._values[param];
			}
			set
			{
				this._values[param] = value;
			}
		}

		/// <summary>
		/// Searches only visible parameters; gives null when none matches. A match missing from
		/// _values makes the dictionary throw KeyNotFoundException.
		/// </summary>
		public object this[ParameterType paramType]
		{
			get
			{
				var res = this._parameters.Find(item => item.ParameterType == paramType);
				return res != null ? this._values[res] : null;
			}
		}

		[Browsable(false)]
		public bool IsValid
		{
			get
			{
				return this.InvalidParameter == null;
			}
		}

		[Browsable(false)]
		public IndicatorType IndicatorType
		{
			get
			{
				return this._indicatorType;
			}
			private set
			{
				this._indicatorType = value;
			}
		}

		[Browsable(false)]
		public IEnumerable<IndicatorParameter> AllIndicatorParameters
		{
			get
			{
				// With a Source attached this is the indicator's full parameter list, hidden ones
				// included; otherwise it is just the visible list.
				return this.Source != null ? this.Source.IndicatorParams : this._parameters;
			}
		}

		#endregion
		#region Event Handling
		/// <summary>
		/// Occurs when parameters or indicator settings have changed.
		/// </summary>
		public event EventHandler RefreshConfig;

		#endregion
		#region Constructors
		public IndicatorConfig(IndicatorType indicatorType, DataIndicator defaultData)
		{
			this.IndicatorType = indicatorType;
		}

		/// <summary>
		/// Loads values from a freshly created indicator, then UpdateParameters(this) writes those
		/// loaded values straight back into it.
		/// </summary>
		public IndicatorConfig(IndicatorType indicatorType, string name = "")
		{
			Series indicator = Indicator.Create(indicatorType, name, null);
			this.Initialize(indicator as Indicator);
			(indicator as Indicator).UpdateParameters(this);
		}

		public IndicatorConfig(Indicator source)
		{
			this.Initialize(source);
		}

		/// <summary>
		/// Each stored value is sent through Source.SetParameterValue and read back, so the config
		/// keeps whatever value the indicator actually accepted. Only visible parameters that
		/// already have an entry in _values are updated.
		/// </summary>
		public IndicatorConfig(IndicatorType indicatorType, IList<DataIndicatorParameter> parameters) : this(indicatorType, string.Empty)
		{
			if (this.Source != null)
			{
				foreach (var item in parameters)
				{
					Source.SetParameterValue(item.Key, item.Value);
					var param = this._parameters.Find(q => q.ParameterType == item.Key);
					if (param != null && this._values.ContainsKey(param))
					{
						this._values[param] = Source.GetParameterValue(item.Key);
					}
				}
			}
		}
		#endregion
		#region Methods

		[Browsable(false)]
		public bool ValidateConfig()
		{
			// ErrorMessage is only reset here; this method never sets it again.
			this.ErrorMessage = null;
			this.InvalidParameter = null;
			// Stops at the first parameter whose callback fails, so InvalidParameter names only
			// the first failure in display order.
			foreach (var parameter in this._parameters)
			{
				if (parameter.ConfigValidation != null)
				{
					if (!parameter.ConfigValidation(this, parameter))
					{
						this.InvalidParameter = parameter;
						return false;
					}
				}
			}
			return true;
		}

		public bool ContainsParameter(IndicatorParameter param)
		{
			return this._values.ContainsKey(param);
		}

		/// <summary>
		/// Requires Source. The visible list is rebuilt from the indicator's full parameter list,
		/// and values are left untouched, so a parameter that is shown again keeps its earlier
		/// value.
		/// </summary>
		public void UpdateIndicatorConfig()
		{
			this._parameters.Clear();
			foreach (var param in this.Source.IndicatorParams)
			{
				if (this._parameters.Contains(param))
				{
					continue;
				}

				if (param.IsVisible(this, param.RootParam))
				{
					this._parameters.Add(param);
				}
			}
			this.ValidateConfig();
			this.SortParameters();
		}

		public IndicatorParameter GetParameter(ParameterType paramType)
		{
			return this._parameters.Find(item => item.ParameterType == paramType);
		}

		public void ApplyConfig(Indicator target)
		{
			target.UpdateParameters(this);
			IColorScheme lineColor;
			// The first non-twin LineConfig parameter sets the main stroke. Its line is read from
			// this.Source, not from target. When no such parameter exists, a new LineConfig
			// supplies default color, width and style.
			var stroke = this.Parameters.FirstOrDefault(q => !q.TwinParameter && q.ValueType == typeof(LineConfig));
			if (stroke != null)
			{
				lineColor = this.Source.GetParamLine(stroke);
			}
			else
			{
				lineColor = new LineConfig();
			}

			target.StrokeColor = new SolidColorBrush(((LineConfig)lineColor).LineColor);
			target.StrokeThickness = ((LineConfig)lineColor).LineWidth;
			target.StrokePattern = ((LineConfig)lineColor).LineStyle;

			// Twin parameters carry secondary lines, and each one is copied into target under its
			// OwnerName.
			foreach (var param in this._parameters)
			{
				if (!param.TwinParameter)
				{
					continue;
				}

				target.SetLineConfig(param.OwnerName, target.GetParamLine(param));
			}
			// Config changes are signalled first, and then the panel recalculates its indicators.
			target.ConfigChanged(false, false);
			target.Panel.CalculateIndicators(true);
		}

		/// <summary>
		/// Source-type parameters get their choices from Source: symbols for ptSource, series for
		/// ptSource1 to ptSource3, volume series for ptVolume. Every other type yields null, and
		/// callers use that to skip choice lists. Source must be set for these types.
		/// </summary>
		public IList<object> GetValueList(ParameterType pt)
		{
			if (pt == ParameterType.ptSource)
			{
				return this.Source.EnumSymbols().Select(x => (object)x).ToList();
			}
			else
				if (pt == ParameterType.ptSource1)
				{
					return this.Source.GetEnumSeriesList().Select(x => (object)x).ToList();
				}
				else
					if (pt == ParameterType.ptSource2)
					{
						return this.Source.GetEnumSeriesList().Select(x => (object)x).ToList();
					}
					else
						if (pt == ParameterType.ptSource3)
						{
							var series = this.Source.GetEnumSeriesList();
							return series.Select(x => (object)x).ToList();
						}
						else
							if (pt == ParameterType.ptVolume)
							{
								var volueSeries = this.Source.EnumVolumeSeries();
								return volueSeries.Select(x => (object)x).ToList();
							}

			return null;
		}

		/// <summary>
		/// Matches GetValueList case for case, but returns display strings; series names are
		/// produced by EnumExtender.ToStringCulture.
		/// </summary>
		public IList<string> GetValueStringList(ParameterType pt)
		{
			if (pt == ParameterType.ptSource)
			{
				return this.Source.EnumSymbols();
			}
			else
				if (pt == ParameterType.ptSource1)
				{
					return this.Source.GetEnumSeriesList().Select(x => EnumExtender.ToStringCulture(x)).ToList();
				}
				else
					if (pt == ParameterType.ptSource2)
					{
						return this.Source.GetEnumSeriesList().Select(x => EnumExtender.ToStringCulture(x)).ToList();
					}
					else
						if (pt == ParameterType.ptSource3)
						{
							return this.Source.GetEnumSeriesList().Select(x => EnumExtender.ToStringCulture(x)).ToList();
						}
						else
							if (pt == ParameterType.ptVolume)
							{
								return this.Source.EnumVolumeSeries();
							}

			return null;
		}
		public void RaiseRefreshConfig()
		{
			if (this.RefreshConfig != null)
			{
				this.RefreshConfig(this, new EventArgs());
			}
		}

		/// <summary>
		/// Walks only this config's visible parameters, so extra parameters in other are not
		/// checked. A null value on either side counts as a match; otherwise both values are
		/// compared as strings through DefaultIfNull.
		/// </summary>
		public bool Equals(IndicatorConfig other)
		{
			bool res = true;
			foreach (var param in this.Parameters)
			{
				if (!other.ContainsParameter(param))
				{
					res = false;
					break;
				}

				if (this[param] == null)
				{
					continue;
				}
				if (other[param] == null)
				{
					continue;
				}

				if (!string.Equals(this[param].DefaultIfNull(), other[param].DefaultIfNull()))
				{
					res = false;
					break;
				}
			}

			return res;
		}
		public DataIndicator CreateDefaultData()
		{
			var res = new DataIndicator();
			// Draws from the full parameter list when Source is set, and keeps only parameters
			// marked CanPersistDefault. Each one must have an entry in _values.
			var list = this.AllIndicatorParameters.Where(x => x.CanPersistDefault);
			res.Parameters = new List<DataIndicatorParameter>();
			res.Type = this.IndicatorType;
			foreach (var item in list)
			{
				string s;

				if (item.ValueType == typeof(double))
				{
					// Double values have their decimal separator normalised, so the stored text
					// does not depend on the current culture.
					s = FormatDefinition.ReplaceDecimalSeparator(this._values[item].DefaultIfNull());
				}
				else
				{
					s = this._values[item].DefaultIfNull();
				}

				res.Parameters.Add(new DataIndicatorParameter() { Key = item.ParameterType, Value = s });
			}

			return res;
		}

		public void UpdateFromDefaultData()
		{
			this.RestoreDefaultParameters();
		}
		#region Private Members

		private void RestoreDefaultParameters()
		{
			// Deferred query over _parameters, enumerated before RemoveAll below changes the list.
			var paramsList = this._parameters.Where(x => x.CanPersistDefault);

			foreach (var item in paramsList)
			{
				this._values.Remove(item);
			}

			this._parameters.RemoveAll(q => q.CanPersistDefault);
			// Every persistable parameter is re-added from the type's static table;
			// non-persistable visible ones keep their place and value.
			var parameters = StockChartX_IndicatorsParameters.GetIndicatorParameters(this.IndicatorType);

			for (int i = 0; i < parameters.Count; i++)
			{
				var item = parameters[i];

				if (this._parameters.Contains(item))
				{
					continue;
				}

				if (item.IsVisible(this, item.RootParam))
				{
					this._parameters.Add(item);
				}

				this._values[item] = JalvaDor.Framework.Extensions.TypeExtensions.GetDefaultValue(item.ValueType);
				var source = this.GetValueList(item.ParameterType);

				if (source != null)
				{
					if (source.Count > 0)
					{
						this._values[item] = source[0];
					}
				}
			
				// The final value is a clone of DefaultValue when it is ICloneable, DefaultValue
				// itself otherwise, or null when there is none. This overwrites what the earlier
				// steps assigned.
				if (item.DefaultValue != null)
				{
					if (item.DefaultValue is ICloneable)
					{
						this._values[item] = (item.DefaultValue as ICloneable).Clone();
					}
					else
					{
						this._values[item] = item.DefaultValue;
					}
				}
				else
				{
					this._values[item] = null;
				}
			}
		}

		private void LoadParameters(Indicator source = null)
		{
			this._parameters.Clear();
			this._values.Clear();
			// Prefers the live indicator's parameters; with no source, the static table for
			// IndicatorType is used.
			var sourceParams = source != null ? source.IndicatorParams : StockChartX_IndicatorsParameters.GetIndicatorParameters(this.IndicatorType);

			for (int i = 0; i < sourceParams.Count; i++)
			{
				var item = sourceParams[i];

				if (this._parameters.Contains(item))
				{
					continue;
				}

				if (item.IsVisible(this, item.RootParam))
				{
					this._parameters.Add(item);
					this._values.Add(item, JalvaDor.Framework.Extensions.TypeExtensions.GetDefaultValue(item.ValueType));
				}

				object value = null;
				if (source != null)
				{
					// Reads by position i, so sourceParams must keep the same order as the
					// indicator's own parameter storage.
					var parameterValue = source.GetParameterValue(i, false);
					// Values are cloned so that editing the config does not change the source
					// indicator's objects.
					value = CloneValue(parameterValue);
				}

				if (value == null)
				{
					value = this.GetDefaultValue(item);
					if (value == null)
					{
						// A parameter with neither a source value nor a default is left at the
						// type default, or stays without a value if it is hidden.
						continue;
					}

					var source2 = this.GetValueList(item.ParameterType);
					// For source-type parameters, the first available choice replaces the default;
					// for example, the first series from GetEnumSeriesList.
					if (source2 is IList<object>)
					{
						if (source2.Count > 0)
						{
							value = source2[0];
						}
					}
				}

				this._values[item] = value;
			}
			this.SortParameters();
		}

		private void SortParameters()
		{
			if (this._parameters == null)
			{
				return;
			}

			// Each parameter with InsertAfter is moved directly behind the visible parameter of
			// that type. For example, with [A,B,C] and C.InsertAfter naming A's type, C is removed
			// and inserted at index 0+1, giving [A,C,B].
			for (int i = 0; i < this._parameters.Count; i++)
			{
				var param = this._parameters[i];
				var position = param.InsertAfter;

				if (position.HasValue)
				{
					IndicatorParameter ip = this.GetParameter(position.Value);
					if (ip != null)
					{
						var index2 = this._parameters.IndexOf(ip);
						if (index2 >= 0)
						{
							this._parameters.Remove(param);
							this._parameters.Insert(index2 + 1, param);
						}
					}
				}
			}
		}

		private object GetDefaultValue(IndicatorParameter param)
		{
			var defaultValue = param.DefaultValue;
			var type = param.ValueType;

			// Only parameters bound by reflection to a property declared on Indicator or a
			// subclass read their default from Source. When the property type differs from
			// ValueType, the default becomes an empty string.
			if (param.BoundProperty != null && param.BoundProperty.GetType().BaseType == typeof(PropertyInfo))
			{
				var declaringType = param.BoundProperty.DeclaringType;
				if (declaringType == typeof(Indicator) || declaringType.IsSubclassOf(typeof(Indicator)))
				{
					if (param.BoundProperty.PropertyType == type)
					{
						defaultValue = param.BoundProperty.GetValue(this.Source, null);
					}
					else
					{
						defaultValue = string.Empty;
					}
				}
			}
			return this.CloneValue(defaultValue);
		}

		private object CloneValue(object value)
		{
			if (value == null)
			{
				return null;
			}
			else
				if (value is ICloneable)
				{
					return (value as ICloneable).Clone();
				}
			return value;
		}

		private void Initialize(Indicator source)
		{
			this.Source = source;
			this.IndicatorType = source.IndicatorType;
			this.LoadParameters(source);
		}

		/// <summary>
		/// The validator is given the root parameter when there is one, so twin or derived
		/// parameters are checked against their root; non-indicator descriptors get null.
		/// </summary>
		private EnumValidationCallback GetEnumValidator(PropertyDescriptor propDesc)
		{
			var param = propDesc as IndicatorParameterDescriptor;

			if (param != null)
			{
				return param.Param.EnumValidator != null ? param.Param.EnumValidator(this, param.Param.RootParam == null ? param.Param : param.Param.RootParam) : null;
			}

			return null;
		}

		/// <summary>
		/// Returns the parameter's Range, or null for descriptors that are not
		/// IndicatorParameterDescriptor.
		/// </summary>
		private NumericalRange GetNumericalRange(PropertyDescriptor propDesc)
		{
			var param = propDesc as IndicatorParameterDescriptor;

			if (param != null)
			{
				return param.Param.Range != null ? param.Param.Range : null;
			}

			return null;
		}

		#endregion
		#endregion
	}
}
