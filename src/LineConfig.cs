/*
 * Holds the drawing settings for one plotted series: how it is drawn, its colors, line pattern,
 * width and scale marker. Unless IsCustomizedColor is set, the colors come from defaults that
 * IndicatorParameterFactory looks up by parameter type and indicator type, and UpdateDefaultColor
 * picks which color slots to fill from the current LineDrawing. Settings round-trip through a
 * semicolon-separated "Name:value" string, written by ToString and read by FromString, with colors
 * stored as "R,G,B". Validator callbacks limit which enum values LineDrawing, LineStyle and
 * ShowScaleMarker may hold; assigning any validator re-checks all three properties and moves a
 * disallowed value to the first allowed one.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Collections.Generic;
using JalvaDor.Framework.Extensions;
using System.Linq;
using System.Drawing.Design;
using JalvaDor.Indicators;
using JalvaDor.LineStudies;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.Indicators.Parameters;
using JalvaDor.PriceStyles;
using JalvaDor.Interfaces;
using JalvaDor.Extensions;
using JalvaDor.Markers;
using JalvaDor.CalculatingAlgorithms.Indicators;

namespace JalvaDor
{
    [Editor(typeof(LineStyleUIEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(LineConfigConverter))]
    public class LineConfig : ICloneable, IColorScheme
    {
        #region Private Fields

        /// <summary>
        /// Serves both as the tag in the serialized string and as the property name looked up by
        /// reflection in ValidateEnumProperty, so it must match the ShowScaleMarker property name
        /// or validation of that property is silently skipped.
        /// </summary>
        private const string ShowScaleMarkerPropertyName = "ShowScaleMarker";

        /// <summary>
        /// Cached result of the LineStyleValidator getter; the LineDrawing setter clears it so the
        /// allowed patterns are rebuilt for the new drawing kind.
        /// </summary>
        private EnumValidationCallback _lineStyleValidator;
        private Color _lineColor;
        /// <summary>
        /// Has no public property; it is set only by the constructors, the UpdateDefaultColor
        /// overloads and FromString, and written out by ToString.
        /// </summary>
        private IndicatorType _indicatorType;
        private SeriesTypeEnum _lineDrawing;
        private EnumValidationCallback _lineDrawingValidator;
        private EnumValidationCallback _showScaleMarkerValidator;

        /// <summary>
        /// Maps each tag name in the serialized string to a case of the switch in FromString; built
        /// on the first tag FromString reads and shared by every instance after that.
        /// </summary>
        private static Dictionary<string, int> s_dictPropertyTags;

        #endregion

        #region Public Properties

        [Browsable(false)]
        public Brush DefaultColor { get; set; }

        [Browsable(false)]
        public Brush DefaultColorPositive { get; set; }

        [Browsable(false)]
        public Brush DefaultColorNegative { get; set; }

        [RefreshProperties(RefreshProperties.All)]
        [CultureName("PROPERTY_LINE_DRAWING")]
        [CultureDescription("DESCRIPTION_LINE_DRAWING")]
        public SeriesTypeEnum LineDrawing
        {
            // Clearing the cached style validator makes the next read of LineStyleValidator
            // recompute the allowed patterns from IsLine; the setter itself does not re-validate
            // LineStyle.
            set { _lineDrawing = value; _lineStyleValidator = null; }
            get { return _lineDrawing; }
        }

        [Browsable(false)]
        public bool IsCustomizedColor { get; set; }

        [CultureName("PROPERTY_LINE_FIXED_SCHEME_COLOR")]
        [CultureDescription("DESCRIPTION_LINE_FIXED_SCHEME_COLOR")]
        [RefreshProperties(RefreshProperties.All)]
        public YesNoOption IsFixedColorFromColorScheme
        {
            get
            {
                // Has no state of its own: it is the inverse of IsCustomizedColor, so Yes means
                // colors follow the scheme defaults and No means the user's colors are kept.
                return IsCustomizedColor ? YesNoOption.No : YesNoOption.Yes;
            }
            set
            {
                IsCustomizedColor = value == YesNoOption.No;
            }
        }

        [CultureName("PROPERTY_LINE_COLOR")]
        [CultureDescription("DESCRIPTION_LINE_COLOR")]
        public Color LineColor
        {
            set
            {
                _lineColor = value;
            }
            get
            {
                // For an up/down histogram, reads return LineColorUp, so a value written to
                // _lineColor stays hidden while that drawing is active, and ToString and the copy
                // constructor save LineColorUp in its place.
                if (LineDrawing == SeriesTypeEnum.stHistogramUpDown)
                    return LineColorUp;

                return _lineColor;
            }
        }

        [CultureName("PROPERTY_LINE_COLOR_UP")]
        [CultureDescription("DESCRIPTION_LINE_COLOR_UP")]
        public Color LineColorUp { get; set; }

        [CultureName("PROPERTY_LINE_COLOR_DOWN")]
        [CultureDescription("DESCRIPTION_LINE_COLOR_DOWN")]
        public Color LineColorDown { get; set; }

        [CultureName("PROPERTY_STAIR_UPPER")]
        [CultureDescription("DESCRIPTION_STAIR_UPPER")]
        public Color StairColorUpper { get; set; }

        [CultureName("PROPERTY_STAIR_LOWER")]
        [CultureDescription("DESCRIPTION_STAIR_LOWER")]
        public Color StairColorLower { get; set; }

        [CultureName("PROPERTY_SHOW_SCALE_MARKER")]
        [CultureDescription("DESCRIPTION_SHOW_SCALE_MARKER")]
        public ShowScaleMarkerStyle ShowScaleMarker { get; set; }

        [CultureName("PROPERTY_LINE_STYLE")]
        [CultureDescription("DESCRIPTION_LINE_STYLE")]
        public LinePattern LineStyle { get; set; }

        [CultureName("PROPERTY_LINE_WIDTH")]
        [CultureDescription("DESCRIPTION_LINE_WIDTH")]
        [NotifyParentProperty(true)]
        public LineWidthEnum LineWidthAsEnum { get; set; }

        /// <summary>
        /// Numeric view of LineWidthAsEnum; the setter casts any int to the enum without checking
        /// it, and the getter returns 1 whenever the enum's numeric value is zero or negative, e.g.
        /// 3 gives 3 and 0 gives 1.
        /// </summary>
        [Browsable(false)]
        public int LineWidth
        {
            set
            {
                this.LineWidthAsEnum = (LineWidthEnum)value;
            }
            get
            {
                return (int)LineWidthAsEnum > 0 ? (int)this.LineWidthAsEnum : 1;
            }
        }

        [Browsable(false)]
        public bool IsHistogram
        {
            get
            {
                // Counts both histogram kinds; ToVisibleString uses it to choose the histogram
                // label.
                return LineDrawing == SeriesTypeEnum.stHistogram ||
                       LineDrawing == SeriesTypeEnum.stHistogramUpDown;
            }
        }

        [Browsable(false)]
        public bool IsLine
        {
            get
            {
                // Used by LineStyleValidator: only these two drawing kinds may use every
                // LinePattern value.
                return LineDrawing == SeriesTypeEnum.stIndicator ||
                       LineDrawing == SeriesTypeEnum.stLineChart;
            }
        }

        [Browsable(false)]
        public bool InterpolateLine { get; set; }

        [Browsable(false)]
        public EnumValidationCallback LineDrawingValidator
        {
            get
            {
                // With no validator assigned, only stLineChart is allowed, so if
                // ValidateProperties runs before a wider validator is set, LineDrawing is moved to
                // stLineChart.
                if (_lineDrawingValidator == null)
                {
                    _lineDrawingValidator = () => new List<object> { SeriesTypeEnum.stLineChart };
                }

                return _lineDrawingValidator;
            }
            // Assigning any one validator re-validates all three restricted properties, so the
            // order in which validators are assigned can change the resulting values.
            set { _lineDrawingValidator = value; ValidateProperties(); }
        }

        [Browsable(false)]
        public EnumValidationCallback ShowScaleMarkerValidator
        {
            // Has no default: null means ValidateEnumProperty leaves ShowScaleMarker unchecked and
            // HasAnyShowScaleMarker returns false.
            get { return _showScaleMarkerValidator; }
            set { _showScaleMarkerValidator = value; ValidateProperties(); }
        }

        [Browsable(false)]
        public EnumValidationCallback LineStyleValidator
        {
            get
            {
                if (_lineStyleValidator == null)
                {
                    // The list is built once, from LineDrawing as it is at the first read, and
                    // captured by the lambda; it is rebuilt only after the LineDrawing setter
                    // clears the cache.
                    List<object> list = new List<object>();

                    if (IsLine)
                    {
                        foreach (object val in Enum.GetValues(typeof(LinePattern)))
                            list.Add(val);
                    }
                    else
                    {
                        // Drawings that are not lines, such as histograms and stairs, are limited
                        // to a solid pattern or no pattern.
                        list.Add(LinePattern.Solid);
                        list.Add(LinePattern.None);
                    }

                    _lineStyleValidator = () => list;
                }

                return _lineStyleValidator;
            }
            set { _lineStyleValidator = value; ValidateProperties(); }
        }

        [Browsable(false)]
        public ParameterType ParameterType { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts solid, with automatic width and scheme colors, and the marker hidden; the color
        /// properties stay unset until UpdateDefaultColor or FromString fills them.
        /// </summary>
        public LineConfig()
        {
            this.InterpolateLine = true;

            this.LineStyle = LinePattern.Solid;
            this.LineWidthAsEnum = LineWidthEnum.Auto;
            this.IsFixedColorFromColorScheme = YesNoOption.Yes;
            this.ShowScaleMarker = ShowScaleMarkerStyle.Hidden;
        }

        /// <summary>
        /// Copy constructor used by Clone and FromString; validators are not copied, so the copy
        /// starts with the default validators.
        /// </summary>
        public LineConfig(LineConfig line)
        {
            this.InterpolateLine = true;
            // Copies the private indicator type directly, since it has no property to go through.
            this._indicatorType = line._indicatorType;

            this.ParameterType = line.ParameterType;
            this.LineDrawing = line.LineDrawing;
            // FromRgb rebuilds each color from R, G and B only, so the copy's alpha is always
            // fully opaque whatever the source held.
            this.LineColor = Color.FromRgb(line.LineColor.R, line.LineColor.G, line.LineColor.B);
            this.LineColorUp = Color.FromRgb(line.LineColorUp.R, line.LineColorUp.G, line.LineColorUp.B);
            this.LineColorDown = Color.FromRgb(line.LineColorDown.R, line.LineColorDown.G, line.LineColorDown.B);
            this.StairColorUpper = Color.FromRgb(line.StairColorUpper.R, line.StairColorUpper.G, line.StairColorUpper.B);
            this.StairColorLower = Color.FromRgb(line.StairColorLower.R, line.StairColorLower.G, line.StairColorLower.B);
            this.LineStyle = line.LineStyle;
            this.LineWidthAsEnum = line.LineWidthAsEnum;
            this.IsCustomizedColor = line.IsCustomizedColor;
            // The default brushes are copied as references, not recreated, so both objects hold
            // the same brush instances until UpdateDefaultColor replaces them.
            this.DefaultColor = line.DefaultColor;
            this.DefaultColorNegative = line.DefaultColorNegative;
            this.DefaultColorPositive = line.DefaultColorPositive;
            this.IsFixedColorFromColorScheme = line.IsFixedColorFromColorScheme;
            this.ShowScaleMarker = line.ShowScaleMarker;
                            
            // Refreshes the default brushes for the copied parameter and indicator types; when
            // IsCustomizedColor is false this also overwrites the copied colors with those
            // defaults.
            this.UpdateDefaultColor();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Changes only the indicator type and keeps the current ParameterType before looking up
        /// defaults again.
        /// </summary>
        [Browsable(false)]
        public void UpdateDefaultColor(IndicatorType indicatorType)
        {
            _indicatorType = indicatorType;

            // save default color value
            this.UpdateDefaultColor();
        }

        /// <summary>
        /// Sets both lookup keys and then refreshes the defaults in one call.
        /// </summary>
        [Browsable(false)]
        public void UpdateDefaultColor(ParameterType parameterType, IndicatorType indicatorType)
        {
            this.ParameterType = parameterType;
            _indicatorType = indicatorType;

            // save default color value
            this.UpdateDefaultColor();
        }

        /// <summary>
        /// The branch taken depends on LineDrawing, so LineDrawing should be set before this is
        /// called; DefaultColor is refreshed in every case.
        /// </summary>
        [Browsable(false)]
        public void UpdateDefaultColor()
        {
            // save default color value
            this.DefaultColor = IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType);

            // Histograms take their defaults from the factory's Up and Down types; when colors are
            // not customized, both LineColor and LineColorUp take the positive default.
            if (this.LineDrawing == SeriesTypeEnum.stHistogram ||
                this.LineDrawing == SeriesTypeEnum.stHistogramUpDown)
            {
                // save default UP color value
                this.DefaultColorPositive = IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Up);

                // save default DOWN color value
                this.DefaultColorNegative = IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Down);

                if (this.IsCustomizedColor == false)
                {
                    this.LineColor = ((SolidColorBrush)this.DefaultColorPositive).Color;
                    if (this.DefaultColorNegative != null)
                    {
                        this.LineColorDown = ((SolidColorBrush)this.DefaultColorNegative).Color;
                    }
                    if (this.DefaultColorPositive != null)
                    {
                        this.LineColorUp = ((SolidColorBrush)this.DefaultColorPositive).Color;
                    }
                }
            }
            else if (this.LineDrawing == SeriesTypeEnum.stStairLowerUp)
            {
                // save default LOWER color value
                this.DefaultColorNegative = IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Unknown, false);

                // save default UPPER color value
                this.DefaultColorPositive = IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Unknown, true);

                if (this.IsCustomizedColor == false)
                {
                    if (DefaultColorNegative != null)
                    {
                        this.StairColorLower = ((SolidColorBrush)DefaultColorNegative).Color;
                    }
                    if (DefaultColorPositive != null)
                    {
                        this.StairColorUpper = ((SolidColorBrush)DefaultColorPositive).Color;
                    }
                }
            }
            else if (this.IsCustomizedColor == false)
            {
                this.LineColor = ((SolidColorBrush)this.DefaultColor).Color;
                this.LineColorDown = ((SolidColorBrush)IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Down)).Color;
                this.LineColorUp = ((SolidColorBrush)IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Up)).Color;
                this.StairColorLower = ((SolidColorBrush)IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Unknown, false)).Color;
                this.StairColorUpper = ((SolidColorBrush)IndicatorParameterFactory.GetBrushDefaultColor(this.ParameterType, _indicatorType,
                                                                      IndicatorParameterFactory.HistogramType.Unknown, true)).Color;
            }
        }

        /// <summary>
        /// Starts from a copy of defaultValue, or from a fresh instance, and applies each
        /// "Name:value" piece in turn: pieces without exactly one colon and unknown tags are
        /// ignored, and a repeated tag overrides the earlier one. Bad enum or number text makes
        /// Enum.Parse or int.Parse throw. UpdateDefaultColor is not run after parsing. Example:
        /// "LineDrawing:stHistogram;LineWidth:2;LineColor:255,0,0" sets the drawing, a width of 2
        /// and a red LineColor, and the other properties keep their starting values.
        /// </summary>
        public static LineConfig FromString(string line, LineConfig defaultValue = null)
        {
            LineConfig style = defaultValue != null ? new LineConfig(defaultValue) : new LineConfig();
            string[] values = line.Split(new char[] { ';' });

            foreach (string val in values)
            {
                string[] name_value = val.Split(new char[] { ':' });

                if (name_value.Length == 2)
                {
                    var tag = name_value[0];
                    if (tag != null)
                    {
                        if (s_dictPropertyTags == null)
                        {
                            Dictionary<string, int> tags = new Dictionary<string, int>(12);

                            tags.Add("LineDrawing", 0);
                            tags.Add("LineStyle", 1);
                            tags.Add("LineWidth", 2);
                            tags.Add("LineColor", 3);
                            tags.Add("LineColorUp", 4);
                            tags.Add("LineColorDown", 5);
                            tags.Add("IsFixedColorFromColorScheme", 6);
                            tags.Add("IndicatorType", 7);
                            tags.Add("ParameterType", 8);
                            tags.Add("StairColorUpper", 9);
                            tags.Add("StairColorLower", 10);
                            tags.Add(ShowScaleMarkerPropertyName, 11);

                            s_dictPropertyTags = tags;
                        }

                        int nVal;

                        if (s_dictPropertyTags.TryGetValue(tag, out nVal))
                        {
                            switch (nVal)
                            {
                                case 0:
                                    style.LineDrawing = (SeriesTypeEnum)Enum.Parse(typeof(SeriesTypeEnum), name_value[1]);
                                    break;
                                case 1:
                                    style.LineStyle = (LinePattern)Enum.Parse(typeof(LinePattern), name_value[1]);
                                    break;
                                case 2:
                                    // Width is stored as its number, not as an enum name, matching
                                    // what ToString writes.
                                    style.LineWidthAsEnum = (LineWidthEnum)int.Parse(name_value[1]);
                                    break;
                                case 3:
                                    style.LineColor = ParseColorString(name_value[1]);
                                    break;
                                case 4:
                                    style.LineColorUp = ParseColorString(name_value[1]);
                                    break;
                                case 5:
                                    style.LineColorDown = ParseColorString(name_value[1]);
                                    break;
                                case 6:
                                    // Only the exact text "y" means Yes; any other value turns on
                                    // customized colors.
                                    style.IsFixedColorFromColorScheme = name_value[1] == "y" ? YesNoOption.Yes : YesNoOption.No;
                                    break;
                                case 7:
                                    // Writes the private field directly because the indicator type
                                    // has no property.
                                    style._indicatorType = (IndicatorType)Enum.Parse(typeof(IndicatorType), name_value[1]);
                                    break;
                                case 8:
                                    style.ParameterType = (ParameterType)Enum.Parse(typeof(ParameterType), name_value[1]);
                                    break;
                                case 9:
                                    style.StairColorUpper = ParseColorString(name_value[1]);
                                    break;
                                case 10:
                                    style.StairColorLower = ParseColorString(name_value[1]);
                                    break;
                                case 11:
                                    // ToString writes this value as a number, which Enum.Parse
                                    // also accepts, e.g. "ShowScaleMarker:0".
                                    style.ShowScaleMarker = (ShowScaleMarkerStyle)Enum.Parse(typeof(ShowScaleMarkerStyle), name_value[1]);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            return style;
        }

        /// <summary>
        /// Writes twelve tag/value pairs in the format FromString reads, e.g.
        /// "IndicatorType:…;ParameterType:…;LineDrawing:stLineChart;LineColor:255,0,0;…;LineWidth:2;IsFixedColorFromColorScheme:y;ShowScaleMarker:0".
        /// InterpolateLine and color alpha are not saved, and LineColor goes through its getter, so
        /// an up/down histogram saves LineColorUp under that tag.
        /// </summary>
        public override string ToString()
        {
            object[] args = new object[24];
            args[0] = "IndicatorType:";
            args[1] = _indicatorType.ToString();
            args[2] = ";ParameterType:";
            args[3] = this.ParameterType.ToString();
            args[4] = ";LineDrawing:";
            args[5] = LineDrawing.ToString();
            args[6] = ";LineColor:";
            args[7] = GetColorString(LineColor);
            args[8] = ";LineColorUp:";
            args[9] = GetColorString(LineColorUp);
            args[10] = ";LineColorDown:";
            args[11] = GetColorString(LineColorDown);
            args[12] = ";StairColorUpper:";
            args[13] = GetColorString(StairColorUpper);
            args[14] = ";StairColorLower:";
            args[15] = GetColorString(StairColorLower);
            args[16] = ";LineStyle:";
            args[17] = LineStyle.ToString();
            args[18] = ";LineWidth:";
            args[19] = ((int)LineWidthAsEnum).ToString();
            args[20] = ";IsFixedColorFromColorScheme:";
            args[21] = (IsFixedColorFromColorScheme == YesNoOption.Yes ? "y" : "n");
            args[22] = ";ShowScaleMarker:";
            args[23] = (int)ShowScaleMarker;

            return string.Concat(args);
        }

        /// <summary>
        /// Builds a short label: a histogram whose pattern is not None shows the localized
        /// histogram text, and any other series shows the localized pattern name. "LW:" and the
        /// width follow directly, with no separator, e.g. a width of 2 gives the pattern text
        /// followed by "LW:2", and Auto width gives its localized name instead of a number.
        /// </summary>
        public string ToVisibleString()
        {
            string s = IsHistogram && LineStyle != LinePattern.None
                ? CultureResource.MENU_STYLE_HISTOGRAM
                : EnumExtender.ToStringCulture(LineStyle);
            s = LineWidthAsEnum != LineWidthEnum.Auto
                ? string.Format("{0}{1}:{2}", s, "LW", (int)LineWidthAsEnum)
                : string.Format("{0}{1}:{2}", s, "LW", EnumExtender.ToStringCulture(LineWidthAsEnum));

            return s;
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone's colors are refreshed by
        /// UpdateDefaultColor and its validators are not copied.
        /// </summary>
        public object Clone()
        {
            return new LineConfig(this);
        }

        #endregion

        #region Internals

        /// <summary>
        /// True only when a validator is assigned and its result is a List&lt;object&gt; with at
        /// least one entry; any other result type counts as no markers.
        /// </summary>
        internal bool HasAnyShowScaleMarker()
        {
            if (ShowScaleMarkerValidator == null) return false;

            object scaleMarkerList = ShowScaleMarkerValidator.Invoke();
            if (scaleMarkerList is List<object>)
            {
                return ((List<object>)scaleMarkerList).Count > 0;
            }
            return false;
        }

        #endregion

        #region ShouldSerialize / Reset methods

        /// <summary>
        /// These ShouldSerialize methods always return false, so the component model treats these
        /// properties as never changed from their defaults when deciding what to serialize or show
        /// as modified.
        /// </summary>
        private bool ShouldSerializeIsFixedColorFromColorScheme()
        {
            return false;
        }

        private bool ShouldSerializeLineDrawing()
        {
            return false;
        }

        private bool ShouldSerializeShowScaleMarker()
        {
            return false;
        }

        private bool ShouldSerializeLineColor()
        {
            return false;
        }

        private bool ShouldSerializeLineColorUp()
        {
            return false;
        }

        private bool ShouldSerializeLineColorDown()
        {
            return false;
        }

        private bool ShouldSerializeLineStyle()
        {
            return false;
        }

        private bool ShouldSerializeLineWidthAsEnum()
        {
            return false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Expects exactly three comma-separated parts, e.g. "255,128,0" gives an opaque orange;
        /// any other count gives Green. A part that is not a number from 0 to 255 makes
        /// Convert.ToByte throw.
        /// </summary>
        private static Color ParseColorString(string colorStr)
        {
            string[] values = colorStr.Split(new char[] { ',' });
            return (values.Length == 3 ? 
                System.Windows.Media.Color.FromRgb(Convert.ToByte(values[0]),
                                                  Convert.ToByte(values[1]),
                                                  Convert.ToByte(values[2])) :
                System.Windows.Media.Colors.Green);
        }

        /// <summary>
        /// Writes only R, G and B, e.g. "255,128,0", so alpha is lost when ToString and FromString
        /// round-trip a color.
        /// </summary>
        private static string GetColorString(Color c)
        {
            string[] values = new string[5] {c.R.ToString(), ",", c.G.ToString(), ",", c.B.ToString() };
            return string.Concat(values);
        }

        /// <summary>
        /// LineDrawing is validated first because a change to it goes through its setter and clears
        /// the cached style validator, so the LineStyle check that follows uses patterns allowed
        /// for the new drawing.
        /// </summary>
        private void ValidateProperties()
        {
            // Validate LineDrawing
            ValidateEnumProperty<SeriesTypeEnum>("LineDrawing", this.LineDrawingValidator);
            
            // Validate LinePattern
            ValidateEnumProperty<LinePattern>("LineStyle", this.LineStyleValidator);

            // Validate ShowScaleMarkerStyle
            ValidateEnumProperty<ShowScaleMarkerStyle>(LineConfig.ShowScaleMarkerPropertyName, this.ShowScaleMarkerValidator);
        }

        /// <summary>
        /// Reads and writes the named property through reflection. Nothing happens if the validator
        /// is null, the property is not found, or the current value is allowed. Otherwise the
        /// property gets the first value, in the order Enum.GetValues yields, that the validator
        /// allows; if no value is allowed, the property is left unchanged. The validator is invoked
        /// again for each value tried.
        /// </summary>
        private void ValidateEnumProperty<EnumType>(string propName, EnumValidationCallback validator)
        {
            System.Reflection.PropertyInfo prop = this.GetType().GetProperty(propName);
            if (validator == null || prop == null) return;

            if (validator.Invoke().Contains(prop.GetValue(this, null))) return;

            foreach (object value in Enum.GetValues(typeof(EnumType)))
                if (validator.Invoke().Contains(value))
                {
                    prop.SetValue(this, value, null);
                    break;
                }
        }

        /// <summary>
        /// Maps a property descriptor to the validator for that property by its name, and returns
        /// null for any property other than the three restricted ones.
        /// </summary>
        private EnumValidationCallback GetEnumValidator(System.ComponentModel.PropertyDescriptor propDesc)
        {
            var propVal = propDesc.Name;

            if (propVal == null) return null;

            if (propVal.Equals("LineDrawing"))
                return this.LineDrawingValidator;

            if (propVal.Equals("LineStyle"))
                return this.LineStyleValidator;

            if (propVal.Equals(LineConfig.ShowScaleMarkerPropertyName))
                return this.ShowScaleMarkerValidator;

            return null;
        }
        #endregion
    }
}
