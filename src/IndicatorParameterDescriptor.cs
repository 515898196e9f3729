/*
 * Presents one indicator parameter as an editable property entry over an IndicatorConfig. Labels,
 * category, editor, read-only flag and type come from the IndicatorParameter, with fallbacks when
 * its own fields are empty. The Converter getter picks a converter for the parameter, and as side
 * effects it may install a range editor or replace an enum value that is not allowed. GetValue and
 * SetValue convert between the WPF media colors held in the config and the System.Drawing colors
 * shown in the editor, and GetValue parses dates, line configs and scale configs that are stored
 * as strings. SetValue writes the value to the config, then calls UpdateIndicatorConfig and then
 * RaiseRefreshConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using AE.BroadcastNext.Core;
using JalvaDor.Indicators;
using JalvaDor.PaintObjects;
using JalvaDor.PriceStyles;
using JalvaDor.Data;
using JalvaDor.Commands;
using System.Windows.Markup;
using System.Windows.Documents.Serialization;
using JalvaDor.Extensions;
using JalvaDor.Framework.Extensions;

namespace JalvaDor
{
    /// <summary>
    /// Each instance pairs one parameter with the config that holds its value; the base constructor
    /// receives the parameter's name.
    /// </summary>
    public class IndicatorParameterDescriptor : ChartPropertyDescriptorBase
    {
        public IndicatorParameter Param
        {
            get
            {
                return _param;
            }
        }

        public IndicatorConfig Config
        {
            get
            {
                return _indicatorConfig;
            }
        }

        public override bool AutoOpenEditor
        {
            get { return _param.AutoOpenEditor; }
        }

        /// <summary>
        /// Returns true when the parameter has no validation callback; otherwise it returns
        /// whatever the callback gives for this config and parameter.
        /// </summary>
        public override bool ValidValue
        {
            get
            {
                if (_param.ConfigValidation == null)
                {
                    return true;
                }

                if (!_param.ConfigValidation(_indicatorConfig,_param))
                {
                    return false;
                }

                return true;
            }
        }

        private IndicatorParameter _param;
        private IndicatorConfig _indicatorConfig;
        /// <summary>
        /// Stored and returned as given; no other member of this class reads it.
        /// </summary>
        private object _inputValue;
        public override object InputValue
        {
            get { return _inputValue; }
            set { _inputValue = value; }
        }

        public override EditPropertyProcessor BeginEditProcessor
        {
            get
            {
                return _param.BeginEditProcessor;
            }
        }

        /// <summary>
        /// A null or empty parameter category falls back to the default category for the
        /// parameter's type.
        /// </summary>
        public override string Category
        {
            get
            {
                if(!string.IsNullOrEmpty(_param.Category))
                {
                    return _param.Category;
                }
                else 
                {
                   return Indicator.GetDefaultParameterCategory(_param.ParameterType);
                }
               
            }
        }

        public override string Description
        {
            get 
            {
                if(!string.IsNullOrEmpty(_param.Description)) 
                {
                    return _param.Description;
                }
                else
                {
                   return _param.ParameterType.ToStringDescription();
                }
            }
        }

        public override string DisplayName
        {
            get 
            { 
                if(!string.IsNullOrEmpty(_param.Text))
                {
                    return _param.Text;
                }
                else
                { 
                return base.DisplayName; 
                }
            }
        }

        /// <summary>
        /// Indicator-line parameters report the source's full name instead of the parameter name.
        /// </summary>
        public override string Name
        {
            get
            {
                if (_param.ParameterType == ParameterType.ptIndicatorLine)
                {
                    return _indicatorConfig.Source.FullName;
                }
                return _param.Name;
            }
        }

        public override UITypeEditor Editor
        {
            get
            {
                return _param.Editor;
            }
            protected set
            {
                _param.Editor = value;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return _param.ReadOnly;
            }
        }

        /// <summary>
        /// Media colors are reported as drawing colors, which matches the conversions in GetValue
        /// and SetValue.
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                if (_param.ValueType == typeof(System.Windows.Media.Color))
                {
                    return typeof(System.Drawing.Color);
                }
                return _param.ValueType;
            }
        }

        public override Type ComponentType
        {
            get
            {
                return typeof(JalvaDor.IndicatorConfig);
            }
        }

        /// <summary>
        /// Converters are chosen in a fixed order: range, then explicit editor, then enum, then a
        /// non-empty value-string list, then the base converter.
        /// </summary>
        public override TypeConverter Converter
        {
            get
            {
                if (_param.Range != null)
                {
                    // The range editor is created only on the first read when no editor exists. It
                    // and its edit processor are stored on the parameter, so Editor and
                    // BeginEditProcessor return them afterwards.
                    if (_param.Editor == null)
                    {
                        var rangeEditor = new NumericalRangeEditor(false);
                        _param.Editor = rangeEditor;
                        _param.BeginEditProcessor = rangeEditor.GetEditProcessor();
                    }

                    return new NumericalRangeConverter();
                }
                else if (_param.Editor != null)
                {
                    // Of the parameters that carry an editor, only the four normalization and
                    // reference date types get a date converter; all others get
                    // UneditableConverter.
                    if (_param.ParameterType == ParameterType.ptNormalizationDateIntraday ||
                        _param.ParameterType == ParameterType.ptNormalizationDateEOD ||
                        _param.ParameterType == ParameterType.ptReferenceDateIntraday ||
                        _param.ParameterType == ParameterType.ptReferenceDateEOD)
                    {
                        return new DateParamConverter();
                    }

                    return new UneditableConverter();
                }
                else if (_param.ValueType.IsEnum)
                {
                    if (_param.EnumValidator != null)
                    {
                        // The validator receives the root parameter when one is set, otherwise
                        // this parameter.
                        EnumValidationCallback checker = _param.EnumValidator(_indicatorConfig, _param.RootParam ?? _param);

                        // If the current value is not in the allowed set, the first enum value in
                        // Enum.GetValues order that is allowed is written into the config. For
                        // example, with values A, B, C, allowed {B, C} and current A, the value
                        // becomes B. If no value is allowed, nothing changes. The checker callback
                        // is invoked again on every loop step.
                        if (checker != null && !checker().Contains(_indicatorConfig[_param]))
                        {
                            System.Collections.IEnumerator ie = Enum.GetValues(_param.ValueType).GetEnumerator();
                            while (ie.MoveNext())
                            {
                                Object value = ie.Current;
                                if (checker().Contains(value))
                                {
                                    _indicatorConfig[_param] = value;
                                    break;
                                }
                            }
                        }
                    }

                    return new CultureEnumConverter(_param.ValueType);
                }

                IList<string> valueStrings = _indicatorConfig.GetValueStringList(_param.ParameterType);
                // A null or empty list skips to the base converter.
                if (valueStrings is IList<string> && valueStrings.Count > 0)
                {
                    return new ListConverter<string>(valueStrings);

                }

                return base.Converter;
            }
        }

        public IndicatorParameterDescriptor(IndicatorParameter param, IndicatorConfig config) : base(param.Name)
        {
            _param = param;
            _indicatorConfig = config;
        }

        public override object GetEditor(Type editorBaseType)
        {
            // The parameter's editor is returned whatever editorBaseType is asked for.
            return Editor ?? base.GetEditor(editorBaseType);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
            // Reset goes through SetValue, so the config update and refresh events also fire.
            SetValue(component, _param.DefaultValue);
        }
        public override bool CanResetValue(object component)
        {
            // A default value whose string form is empty counts as not resettable.
            return !string.IsNullOrEmpty(_param.DefaultValue.ToString());
        }

        public override void  SetValue(object component, object value)
        {
        	object c = (IndicatorConfig) component;
 
    // Drawing colors are turned back into media colors with FromRgb, so alpha becomes 255. For
    // example, A=128, R=10, G=20, B=30 is stored as A=255, R=10, G=20, B=30.
    if(value is System.Drawing.Color){
	var drawingColor = (System.Drawing.Color)value;
	value = System.Windows.Media.Color.FromRgb(drawingColor.R, drawingColor.G, drawingColor.B);
    }

    // The value is written first so that UpdateIndicatorConfig and the refresh notification work
    // with the new value.
    if (c != null){
        ((IndicatorConfig)c)[_param] = value;

        (c as IndicatorConfig).UpdateIndicatorConfig();

        (c as IndicatorConfig).RaiseRefreshConfig();
    }
        }

        public override object GetValue(object component)
        {
            var value =((IndicatorConfig)component)[_param];
            // A missing value is not written back. A color parameter returns its media-color
            // default as a drawing color. Otherwise the first value string is returned, or else
            // the raw default.
            if (value == null)
            {
                if (_param.ValueType == typeof(System.Windows.Media.Color))
                {
                    var dc = (System.Windows.Media.Color)_param.DefaultValue;
                    return System.Drawing.Color.FromArgb(dc.A, dc.R, dc.G, dc.B);
                }

                var valueStrings = _indicatorConfig.GetValueStringList(_param.ParameterType);
                if (valueStrings is IList<string> && valueStrings.Count > 0)
                {
                    return valueStrings[0];
                }

                return _param.DefaultValue;
            }

            if (_param.ValueType == typeof(System.Windows.Media.Color))
            {
                System.Windows.Media.Color color;
                // Colors may be stored as strings and are parsed by the WPF ColorConverter. For
                // example, "#80FF0000" yields A=128, R=255, G=0, B=0 in the returned drawing
                // color.
                var c = value as string;
                if (c != null)
                {
                    color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(c);
                }
                else
                {
                    color = (System.Windows.Media.Color)value;
                }
                return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
            }

            if (_param.ValueType == typeof(DateTime))
            {
                // Dates are passed through their string form and parsed with DateTime.Parse, which
                // uses the current culture.
                return DateTime.Parse(value.ToString());
            }

            if (_param.ValueType == typeof(LineConfig))
            {
                var c = value as string;
                LineConfig lc = null;
                // A string form is parsed and written back to the config, so later reads find the
                // LineConfig object directly.
                if (c is string)
                { 
                    lc = LineConfig.FromString(c, null);
                    _indicatorConfig[_param] = lc;
                }
                else
                {
                    lc = (LineConfig)((IndicatorConfig)component)[_param];

                }

                // Validators are created from the parameter's factories and attached again on
                // every read.
                if (_param.LineConfigDrawingValidator != null)
                {
                    lc.LineDrawingValidator = _param.LineConfigDrawingValidator(_indicatorConfig, _param);
                }

                if (_param.ShowScaleMarkerValidator != null)
                {
                    lc.ShowScaleMarkerValidator = _param.ShowScaleMarkerValidator(_indicatorConfig, _param);
                }

                return lc;            
            }

            if (_param.ValueType == typeof(ScaleConfig))
            {
                ScaleConfig sc = null;
                // A string-stored scale config is parsed and written back, in the same way as line
                // configs.
                if (value.GetType() == typeof(string))
                {
                    sc = ScaleConfig.FromString(value.ToString());
                    _indicatorConfig[_param] = sc;
                }
                else
                {
                    sc = (ScaleConfig)((IndicatorConfig)component)[_param];

                }

                if (_param.ScaleLabelModeValidator != null)
                {
                    // The label-mode validator is assigned as is, not invoked with the config the
                    // way the line validators are.
                    sc.EnumLabelModeValidator = _param.ScaleLabelModeValidator;
                }
                
                return sc;
            }

            // Any other value type is returned exactly as stored.
            return value;
        }
    }
}
