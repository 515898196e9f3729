using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JalvaDor.PriceStyles;

using System.Globalization;
using System.ComponentModel;
using System.Threading;

namespace JalvaDor
{
    /// <summary>
    /// Class containing configuration of one scale
    /// </summary>
    [TypeConverter(typeof(ScaleConfigConverter))]
    public class ScaleConfig : ICloneable, IDisposableComponent, IDisposable
    {
        internal sealed class MovingAverageState
        {
            internal MovingAverageType Type;
            internal int Periods;
            internal JalvaDor.CalculatingAlgorithms.MovingAverages.MovingAverageBase Average;
            internal IList<double> Source;
            internal int StartIndex;
        }

        internal sealed class BollingerState
        {
            internal SeriesTypeOHLC SeriesType;
            internal JalvaDor.CalculatingAlgorithms.Indicators.BollingerBands Bands;
        }

        #region Private fields
        String listSeparator;
        LabelMode labelMode;
        List<double> values;
        int maxElements;
        ResizeScaleMode resizeScaleMode;
        bool disposed;
        StockChartX chart;
        YesNoOption gridVisible;
        bool readOnlyValues;
        double minValue;
        double maxValue;
        bool startFromZero;
        EnumValidationCallback enumLabelModeValidator;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets list separator used for serialization purposes
        /// </summary>
        [Browsable(false)]
        private String ListSeparator
        {
            get { return this.listSeparator; }
            set { this.listSeparator = value; }
        }

        /// <summary>
        /// Gets or sets reference to chart
        /// </summary>
        [Browsable(false)]
        public StockChartX Chart
        {
            get { return chart; }
            set { chart = value; }
        }

        /// <summary>
        /// Gets or sets grid visibility mode of scale
        /// </summary>
        [CultureName("PROPERTY_SCALE_GRID_VISIBLE")]
        [CultureDescription("DESCRIPTION_SCALE_GRID_VISIBLE")]
        public YesNoOption GridVisible
        {
            get { return this.gridVisible; }
            set { this.gridVisible = value; }
        }

        /// <summary>
        /// Gets or sets label modes of scale
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [CultureName("PROPERTY_SCALE_LABEL_MODE")]
        [CultureDescription("DESCRIPTION_SCALE_LABEL_MODE")]
        public LabelMode LabelMode
        {
            get { return this.labelMode; }
            set { this.labelMode = value; }
        }

        /// <summary>
        /// Gets or sets values of present elements
        /// </summary>
        [CultureName("PROPERTY_SCALE_CONFIG_VALUES")]
        [CultureDescription("DESCRIPTION_SCALE_CONFIG_VALUES")]
        [EditorAttribute(typeof(ScaleUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<Double> Values
        {
            get { return this.values; }
            // While ReadyOnlyValues is true, assignments are silently ignored. The existing list
            // can still be changed through the getter.
            set { if (!ReadyOnlyValues) this.values = value; }
        }

        /// <summary>
        /// Gets or sets whether the element set is read only
        /// </summary>
        [Browsable(false)]
        public bool ReadyOnlyValues
        {
            get { return readOnlyValues; }
            set { readOnlyValues = value; }
        }

        /// <summary>
        /// Gets or sets minimal value of scale
        /// </summary>
        [Browsable(false)]
        public double MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        /// <summary>
        /// Gets or sets maximal value of scale
        /// </summary>
        [Browsable(false)]
        public double MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }

        /// <summary>
        /// Gets or sets maximal elements count
        /// </summary>
        [Browsable(false)]
        public int MaxElements
        {
            get { return this.maxElements; }
            set { this.maxElements = value; }
        }

        /// <summary>
        /// Gets or sets which scale mode should be used for resizing
        /// </summary>
        [Browsable(false)]
        public ResizeScaleMode ResizeScaleMode
        {
            get { return this.resizeScaleMode; }
            set { this.resizeScaleMode = value; }
        }

        /// <summary>
        /// Gets or sets whether start from zero
        /// </summary>
        [Browsable(false)]
        public bool StartFromZero
        {
            get { return this.startFromZero; }
            set { this.startFromZero = value; }
        }

        /// <summary>
        /// Gets or sets Enum label mode validation callback
        /// </summary>
        [Browsable(false)]
        public EnumValidationCallback EnumLabelModeValidator
        {
            get { return enumLabelModeValidator; }
            set { enumLabelModeValidator = value; }
        }

        /// <summary>
        /// Disposed
        /// </summary>
        [Browsable(false)]
        public bool Disposed
        {
            get { return this.disposed; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Default constructor
        /// </summary>
        public ScaleConfig()
        {
            values = new List<double>();

            this.LabelMode = LabelMode.Fixed;
            GridVisible = YesNoOption.No;
            // The separator comes from the current thread culture at construction time. ToString
            // and the visible forms use this separator.
            ListSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
            this.ResizeScaleMode = ResizeScaleMode.Default;
            StartFromZero = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="scale">Scale to copy</param>
        public ScaleConfig(ScaleConfig scale)
        {
            // The copy gets its own list, so changing one config's values does not affect the
            // other. Chart and EnumLabelModeValidator are not copied.
            values = new List<double>();
            
            this.GridVisible = scale.GridVisible;
            this.LabelMode = scale.LabelMode;
            this.ListSeparator = scale.ListSeparator;
            this.MaxElements = scale.MaxElements;
            this.MaxValue = scale.MaxValue;
            this.MinValue = scale.MinValue;
            // ReadyOnlyValues is copied before the values. This works because AddRange goes
            // through the getter, and only the Values setter checks the flag.
            this.ReadyOnlyValues = scale.ReadyOnlyValues;
            this.Values.AddRange(scale.Values);
            this.ResizeScaleMode = scale.ResizeScaleMode;
            this.StartFromZero = scale.StartFromZero;
        }

        /// <summary>
        /// Clone constructor
        /// </summary>
        /// <returns>Instance of object</returns>
        public object Clone()
        {
            // The clone goes through the copy constructor, so it shares no values list with the
            // source.
            return new ScaleConfig(this);
        }

        /// <summary>
        /// Converts value from string
        /// </summary>
        /// <param name="scale">String value to convert from</param>
        /// <returns>Instance of object</returns>
        public static ScaleConfig FromString(String scale)
        {
            // Fields are split on the list separator that ToString writes (the current culture's,
            // ';' in the product's own) and read by position: label mode, grid, values, read-only
            // flag, min, max and max elements. A string with fewer than seven fields makes the
            // indexing throw.
            var data = scale.Split(new[] { Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator }, StringSplitOptions.None);
            ScaleConfig config = new ScaleConfig();

            config.LabelMode = data[0].ToEnum<LabelMode>();
            config.GridVisible = data[1].ToEnum<YesNoOption>();

            if (!String.IsNullOrEmpty(data[2]))
            {
                // Fixed values are joined with '.' in the stored form, so '.' cannot also be their
                // decimal separator. Each piece has its decimal separator substituted before
                // parsing.
                var values = data[2].Split(new Char[] { '.' });
                if (values.Count() > 0)
                {
                    foreach (var value in values)
                    {
                        double mem = 0;
                        var val = FormatDefinition.ReplaceDecimalSeparator(value);
                        // If the substituted form fails to parse, the raw piece is tried instead.
                        // If both fail, TryParse leaves mem at 0, so 0 is added in place of the
                        // unreadable value.
                        if (!Double.TryParse(val, out mem))
                            Double.TryParse(value, out mem);
                        // Duplicates are dropped, so "1.2.1" gives the values 1 and 2.
                        if (!config.Values.Contains(mem))
                            config.Values.Add(mem);
                    }
                }
            }

            config.ReadyOnlyValues = Parse.ToBoolean(data[3]);
            config.MinValue = Parse.ToDouble(data[4]);
            config.MaxValue = Parse.ToDouble(data[5]);
            config.MaxElements = Parse.ToInt32(data[6]);
            // Resize mode and start-from-zero are optional trailing fields. When they are absent,
            // the constructor defaults are kept (ResizeScaleMode.Default and false).
            if (data.Length >= 8)
            {
                config.ResizeScaleMode = data[7].ToEnum<ResizeScaleMode>();
            }
            if (data.Length >= 9)
            {
                config.StartFromZero = Parse.ToBoolean(data[8]);
            }


            return config;
        }

        /// <summary>
        /// Converts value to string
        /// </summary>
        /// <returns>Instance in string format</returns>
        public override String ToString()
        {
            // The string array holds nine values with a ListSeparator between each pair, giving 17
            // slots. The order of the values must match the positions FromString reads.
            var data = new String[17];

            data[0] = this.LabelMode.ToString();
            data[1] = ListSeparator;
            data[2] = this.GridVisible.ToString();
            data[3] = ListSeparator;
            // Values are joined with '.', and each value is formatted with the current culture.
            data[4] = String.Join(".", Values);
            data[5] = ListSeparator;
            data[6] = Convert.ToString(ReadyOnlyValues);
            data[7] = ListSeparator;
            data[8] = Convert.ToString(MinValue);
            data[9] = ListSeparator;
            data[10] = Convert.ToString(MaxValue);
            data[11] = ListSeparator;
            data[12] = Convert.ToString(MaxElements);
            data[13] = ListSeparator;
            data[14] = ResizeScaleMode.ToString();
            data[15] = ListSeparator;
            data[16] = Convert.ToString(StartFromZero);

            return String.Concat(data);
        }

        /// <summary>
        /// Converts scale to string that is culture-dependent
        /// </summary>
        /// <returns>Culture-dependent string</returns>
        public String ToVisibleString()
        {
            var result = String.Concat(this.LabelMode.ToStringCulture(), ListSeparator,
                this.GridVisible.ToStringCulture());

            // Fixed values are shown only in Fixed label mode. In other modes the summary is just
            // the label mode and grid setting.
            if (this.LabelMode == LabelMode.Fixed)
            {
                var configValues = ToVisibleConfigValues();
                if (!String.IsNullOrEmpty(configValues))
                {
                    result += ListSeparator;
                    result += configValues;
                }
            }

            return result;
        }

        /// <summary>
        /// Values of series converted to string in current culture
        /// </summary>
        /// <returns>If there are no values - String.Empty.</returns>
        public String ToVisibleConfigValues()
        {
            // Values is null after Dispose. In that case, and when the list is empty, this returns
            // an empty string.
            if ((Values != null) && (Values.Count > 0))
            {
                var sb = new StringBuilder();
                foreach (var v in Values)
                {
                    // A separator follows every value, so the trimming loop below is needed to
                    // remove the trailing one.
                    sb.Append(v + ListSeparator);
                    // The preview is cut once the text passes 10 characters. With separator ","
                    // and values 1 to 9, it stops after "1,2,3,4,5,6," (12 characters) and returns
                    // "1,2,3,4,5,6".
                    if (sb.Length > 10)
                    {
                        sb.Append(ListSeparator);
                        break;
                    }
                }
                String result = sb.ToString();
                // Each pass removes one character. This removes a single-character separator
                // fully, however many times it repeats at the end.
                while (result.EndsWith(ListSeparator))
                    result = result.Remove(result.Length - 1);
                return result;
            }
            return String.Empty;
        }

        /// <summary>
        /// Disposing of instance
        /// </summary>
        public void Dispose()
        {
            // Dispose can be called more than once; calls after the first do nothing.
            if (disposed)
            {
                return;
            }

            if (values != null)
            {
                values.Clear();
                // After disposal, Values returns null. Code reading it must not run on a disposed
                // config.
                values = null;
            }

            this.Chart = null;
            disposed = true;
        }

        /// <summary>
        /// Gets enumeration validator
        /// </summary>
        /// <param name="propDesc">Property descriptor</param>
        /// <returns>Element of EnumValidationCallback or null</returns>
        [Browsable(false)]
        private EnumValidationCallback GetEnumValidator(PropertyDescriptor propDesc)
        {
            // YesNoOption properties get no validator. Every other enum property uses the
            // label-mode callback, which may itself be null.
            if (propDesc.PropertyType == typeof(YesNoOption))
            {
                return null;
            }
    
            return EnumLabelModeValidator;
        }
        #endregion

    }
}
