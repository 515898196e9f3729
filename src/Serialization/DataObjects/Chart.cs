using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using JalvaDor.Indicators;
using JalvaDor.PriceStyles;

namespace JalvaDor.Serialization.DataObjects
{
    /// <summary>
    /// Marked [Serializable], so binary serialization writes the private fields by name. Renaming
    /// or retyping a field below can stop previously saved charts from loading.
    /// </summary>
    [Serializable]
    public class Chart : ICloneable
    {
        #region Public Properties


        // ReSharper disable InconsistentNaming
        private bool _canKeepToolbarVisible;
        private bool _isSettlementApplied;
        private bool _isSettlementVisible;
        private bool _symbolWatermark;
        private List<Indicator> _indicators;
        private List<LineStudy> _lineStudies;
        private List<Panel> _panels;
        private List<Serie> _series;
        private List<double> _columnStarProportion;
        private List<TableValuesColumn> _tableValuesColumns;
        private PeriodType _periodType;
        private int _customInterval;
        private List<Symbol> _symbols;
        private bool _fillArea;
        private string _colorSchemeName;
        private string _fontFamily;
        private string _tooltipEventText;
        private Size _size;
        private bool _isRealTimeXLabels;
        private double _rootGridRowStarProportion;
        private ScalingTypeEnum _scalingType;
        private DataColletionIndexType _dataIndexType;
        private bool _isXBackgroundVisible;
        private bool _isXGridVisible;
        private bool _isYGridVisible;
        private bool _hasGridLastClose;
        private bool _dontShowLastClose;
        private ScaleAlignmentTypeEnum _scaleAlignmentType;
        private bool _isCalendarVisible;
        private bool _showBarColors;
        private MosaicEnum _mosaic;
        private bool _isTableValueVisible;
        private string _selectedSymbol;
        private List<StringBoolFlag> _periodsIDs;
        private SeriesTypeEnum _seriesType;
        private int _intervalWidth;
        private bool _ignoreTradePeriods;
        private bool _afterMarketUpdate;
        private bool _consolidateTradePeriod;
        private bool _showTradesOnSaturdays;
        private bool _showTradesOnSundays;
        private FormulaConfig _formulaConfig;
        private bool _showCorporateEvents;
        // ReSharper restore InconsistentNaming

        /// <summary>
        /// Flag to keep the toolbar visible
        /// </summary>
        public bool CanKeepToolbarVisible
        {
            get { return _canKeepToolbarVisible; }
            set { _canKeepToolbarVisible = value; }
        }
        /// <summary>
        /// Flag to turn on(visible) IsSettlementVisibleFeature (Switch) from outide control
        /// </summary>
        public bool IsSettlementApplied
        {
            get { return _isSettlementApplied; }
            set { _isSettlementApplied = value; }
        }
        /// <summary>
        /// Flag to decide from chart is the settlement feature is shown for Settlement series
        /// </summary>
        public bool IsSettlementVisible
        {
            get { return _isSettlementVisible; }
            set { _isSettlementVisible = value; }
        }
        /// <summary>
        /// Flag used to alter chart visual for showing symbol as a watermark
        /// </summary>
        [ChartTemplate(true)]
        public bool SymbolWatermark
        {
            get { return _symbolWatermark; }
            set { _symbolWatermark = value; }
        }
        /// <summary>
        /// Collection of Indicators
        /// </summary>
        [ChartTemplate(true)]
        public List<Indicator> Indicators
        {
            // Setting null here, or on any list property, is allowed, but Clone and GetSymbol will
            // then throw.
            get { return _indicators; }
            set { _indicators = value; }
        }
        /// <summary>
        /// Collection of line studies
        /// </summary>
        public List<LineStudy> LineStudies
        {
            get { return _lineStudies; }
            set { _lineStudies = value; }
        }
        /// <summary>
        /// Collection of Panels
        /// </summary>
        [ChartTemplate(true)]
        public List<Panel> Panels
        {
            get { return _panels; }
            set { _panels = value; }
        }
        /// <summary>
        /// Collection of RootPanel Series for the chart
        /// </summary>
        public List<Serie> Series
        {
            get { return _series; }
            set { _series = value; }
        }
        /// <summary>
        /// Collection of rows for the chart grid
        /// </summary>
        [ChartTemplate(true)]
        public List<Double> ColumnStarProportion
        {
            // Holds star-sizing weights as a plain list, with no check on count or sign.
            get { return _columnStarProportion; }
            set { _columnStarProportion = value; }
        }
        /// <summary>
        /// Collection of the columns (values) displayed on the rrows on the left side of the Chart
        /// </summary>
        public List<TableValuesColumn> TableValuesColumns
        {
            get { return _tableValuesColumns; }
            set { _tableValuesColumns = value; }
        }
        /// <summary>
        /// Period type for the Chart (Ticks, Second, Minut, ..., Monhtly)
        /// </summary>
        public PeriodType PeriodType
        {
            get { return _periodType; }
            set { _periodType = value; }
        }
        /// <summary>
        /// If the <see cref="PeriodType"/> is Tick or Second the Interval is the corresponding number of the time units in it
        /// </summary>
        public int CustomInterval
        {
            // Stored as given; no range check is made here, so zero or negative values are
            // accepted.
            get { return _customInterval; }
            set { _customInterval = value; }
        }
        /// <summary>
        /// Collection of the symbols for top row indicators
        /// </summary>
        public List<Symbol> Symbols
        {
            get { return _symbols; }
            set { _symbols = value; }
        }
        /// <summary>
        /// Flag to show the Series as area series
        /// </summary>
        [ChartTemplate(true)]
        public bool FillArea
        {
            get { return _fillArea; }
            set { _fillArea = value; }
        }
        /// <summary>
        /// Name of the color schema applied to Chart
        /// </summary>
        [ChartTemplate(true)]
        public string ColorSchemeName
        {
            get { return _colorSchemeName; }
            set { _colorSchemeName = value; }
        }
        /// <summary>
        /// Font family 
        /// </summary>
        public string FontFamily
        {
            get { return _fontFamily; }
            set { _fontFamily = value; }
        }
        /// <summary>
        /// Text for Tooltip over the chart for Data event(by reading the DataEvent)
        /// </summary>
        public string ToolTipEventText
        {
            get { return _tooltipEventText; }
            set { _tooltipEventText = value; }
        }
        /// <summary>
        /// Chart size
        /// </summary>
        [ChartTemplate(true)]
        public Size Size
        {
            // Size is a WPF value type, so reading it returns a copy, and changing that copy does
            // not change the chart.
            get { return _size; }
            set { _size = value; }
        }
        /// <summary>
        /// Flag to showing x labels if the period is Tick, second, minut or Hour
        /// </summary>
        public bool IsRealTimeXLabels
        {
            get { return _isRealTimeXLabels; }
            set { _isRealTimeXLabels = value; }
        }
        /// <summary>
        /// Main Series is aligned to this property
        /// </summary>
        [ChartTemplate(true)]
        public double RootGridRowStarProportion
        {
            get { return _rootGridRowStarProportion; }
            set { _rootGridRowStarProportion = value; }
        }
        /// <summary>
        /// Scaling type - Day, Week, Month or Range
        /// </summary>
        [ChartTemplate(true)]
        public ScalingTypeEnum ScalingType
        {
            get { return _scalingType; }
            set { _scalingType = value; }
        }
        /// <summary>
        /// The point to the collection of the data that is used for the data values
        /// </summary>
        public DataColletionIndexType DataIndexType
        {
            get { return _dataIndexType; }
            set { _dataIndexType = value; }
        }
        /// <summary>
        /// Horizontal Backround visibility
        /// </summary>
        [ChartTemplate(true)]
        public bool IsXBackgroundVisible
        {
            get { return _isXBackgroundVisible; }
            set { _isXBackgroundVisible = value; }
        }
        /// <summary>
        /// X Grid visibility (vertical)
        /// </summary>
        [ChartTemplate(true)]
        public bool IsXGridVisible
        {
            get { return _isXGridVisible; }
            set { _isXGridVisible = value; }
        }
        /// <summary>
        /// Y Grid visibility (horizontal)
        /// </summary>
        [ChartTemplate(true)]
        public bool IsYGridVisible
        {
            get { return _isYGridVisible; }
            set { _isYGridVisible = value; }
        }
        /// <summary>
        /// Visibility of the horizontal line that shows the last close price in the chart
        /// </summary>
        [ChartTemplate(true)]
        public bool HasGridLastClose
        {
            get { return _hasGridLastClose; }
            set { _hasGridLastClose = value; }
        }
        /// <summary>
        /// If this flag is on the line showing last close will not be displayed
        /// </summary>
        [ChartTemplate(true)]
        public bool DontShowLastClose
        {
            get { return _dontShowLastClose; }
            set { _dontShowLastClose = value; }
        }
        /// <summary>
        /// Flag to determine the scaling direction (horizontal or vertical)
        /// </summary>
        public ScaleAlignmentTypeEnum ScaleAlignmentType
        {
            get { return _scaleAlignmentType; }
            set { _scaleAlignmentType = value; }
        }
        /// <summary>
        /// Caledar visibility
        /// </summary>
        public bool IsCalendarVisible
        {
            get { return _isCalendarVisible; }
            set { _isCalendarVisible = value; }
        }
        /// <summary>
        /// Flag used to show/hide the indicators column color
        /// </summary>
        [ChartTemplate(true)]
        public bool ShowBarColors
        {
            get { return _showBarColors; }
            set { _showBarColors = value; }
        }
        /// <summary>
        /// Flag that decides the mosaic type in TabFibonachi indicator
        /// </summary>
        [ChartTemplate(true)]
        public MosaicEnum Mosaic
        {
            get { return _mosaic; }
            set { _mosaic = value; }
        }
        /// <summary>
        /// Value that tells if the user wants to show the collection of the columns displayed on the rows on the left side of the Chart
        /// </summary>
        [ChartTemplate(true)]
        public bool IsTableValueVisible
        {
            get { return _isTableValueVisible; }
            set { _isTableValueVisible = value; }
        }
        /// <summary>
        /// Name of the selected symbol
        /// </summary>
        public string SelectedSymbol
        {
            // A plain name that is not checked against Symbols. It may name a symbol that is not
            // in the list.
            get { return _selectedSymbol; }
            set { _selectedSymbol = value; }
        }
        /// <summary>
        /// Periods to be created on Chart Creation
        /// </summary>
        public List<StringBoolFlag> PeriodsIDs
        {
            get { return _periodsIDs; }
            set { _periodsIDs = value; }
        }
        /// <summary>
        /// Selected series type of the chart
        /// </summary>
        [ChartTemplate(true)]
        public SeriesTypeEnum SeriesTypeSelected
        {
            get { return _seriesType; }
            set { _seriesType = value; }
        }
        /// <summary>
        /// Width of one period (in pixels)
        /// </summary>
        public int IntervalWidth
        {
            get { return _intervalWidth; }
            set { _intervalWidth = value; }
        }
        /// <summary>
        /// Ignore trade periods and use all trade periods as defined in global timezone
        /// </summary>
        public bool IgnoreTradePeriods
        {
            get { return _ignoreTradePeriods; }
            set { _ignoreTradePeriods = value; }
        }
        /// <summary>
        /// Show extended trade periods after market period
        /// </summary>
        public bool AfterMarketUpdate
        {
            get { return _afterMarketUpdate; }
            set { _afterMarketUpdate = value; }
        }
        /// <summary>
        /// Consolidate trade periods and remove lanch lunch periods.
        /// </summary>
        public bool ConsolidateTradePeriod
        {
            get { return _consolidateTradePeriod; }
            set { _consolidateTradePeriod = value; }
        }
        /// <summary>
        /// Show trades on Saturdays.
        /// </summary>
        public bool ShowTradesOnSaturdays
        {
            get { return _showTradesOnSaturdays; }
            set { _showTradesOnSaturdays = value; }
        }
        /// <summary>
        /// Show trades on Sundays.
        /// </summary>
        public bool ShowTradesOnSundays
        {
            get { return _showTradesOnSundays; }
            set { _showTradesOnSundays = value; }
        }
        /// <summary>
        /// Collection the the formulas for the indicator that uses formula.
        /// </summary>
        public FormulaConfig FormulaConfig
        {
            get { return _formulaConfig; }
            set { _formulaConfig = value; }
        }
        /// <summary>
        /// Determines wheither to show corporate events are shown.
        /// </summary>
        [ChartTemplate(true)]
        public bool ShowCorporateEvents
        {
            get { return _showCorporateEvents; }
            set { _showCorporateEvents = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Every collection starts out empty and non-null, and FormulaConfig starts out as a new
        /// instance. Clone and GetSymbol rely on this, because they enumerate these members without
        /// null checks.
        /// </summary>
        public Chart()
        {
            Symbols = new List<Symbol>();
            ColumnStarProportion = new List<double>();

            Series = new List<Serie>();
            Panels = new List<Panel>();
            LineStudies = new List<LineStudy>();
            Indicators = new List<Indicator>();
            PeriodsIDs = new List<StringBoolFlag>();
            // A new chart shows candles unless a caller or deserialization sets another series
            // type.
            SeriesTypeSelected = SeriesTypeEnum.stCandleChart;
            FormulaConfig = new FormulaConfig();
            DontShowLastClose = false;
            // Corporate events and the toolbar default to on. Every other bool that is not set
            // here keeps the field default of false.
            ShowCorporateEvents = true;
            CanKeepToolbarVisible = true;
            AfterMarketUpdate = false;

            // Initialized like the other lists, so Clone can enumerate it on a freshly constructed
            // chart.
            TableValuesColumns = new List<TableValuesColumn>();
        }

        /// <summary>
        /// Returns the symbol with the given name, creating and registering it if none exists. The
        /// result is never null. Throws if Symbols has been set to null.
        /// </summary>
        public Symbol GetSymbol(string name)
        {
            // Names are compared with ordinal, case-sensitive string equality. If several symbols
            // share a name, the first one in the list is returned. A null name matches a symbol
            // whose Name is null.
            Symbol symbol = Symbols.FirstOrDefault(item => item.Name == name);
            // When no symbol matches, the lookup turns into an insert. Calling GetSymbol always
            // changes Symbols when the name is new, so it is not a read-only query.
            if (symbol == null)
            {
                symbol = new Symbol { Name = name };
                // The new symbol is appended, so a later call with the same name finds and returns
                // this same instance.
                Symbols.Add(symbol);
            }
            return symbol;
        }

        /// <summary>
        /// Creates a clone of the chart (deep level - all contained collections are clonned)
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            // MemberwiseClone copies every field as is. Value fields such as Size and the enums
            // get their own copies, and strings are shared, which is harmless because they are
            // immutable. Every reference that is not replaced below stays shared with the
            // original, including FormulaConfig.
            Chart clone = MemberwiseClone() as Chart;

            // MemberwiseClone of a Chart returns a Chart, so this branch runs for every call.
            if (clone != null)
            {
                // Each collection gets a new list before it is filled. Adding to or removing from
                // the clone's lists then never changes the original's lists, and the reverse also
                // holds.
                clone.Symbols = new List<Symbol>();
                // Throws NullReferenceException if Symbols was set to null through the setter. The
                // same applies to every list copied below.
                foreach (var symbol in Symbols)
                {
                    // The "as" cast adds null, not an exception, if Symbol.Clone returns an object
                    // of another type.
                    clone.Symbols.Add(symbol.Clone() as Symbol);
                }

                clone.ColumnStarProportion = new List<double>();
                // The elements are doubles, so copying them copies the values; no per-item clone
                // is needed.
                foreach (var item in ColumnStarProportion)
                {
                    clone.ColumnStarProportion.Add(item);
                }

                clone.Series = new List<Serie>();
                foreach (var serie in Series)
                {
                    clone.Series.Add(serie.Clone() as Serie);
                }

                clone.Panels = new List<Panel>();
                foreach (var panel in Panels)
                {
                    clone.Panels.Add(panel.Clone() as Panel);
                }

                clone.LineStudies = new List<LineStudy>();
                foreach (var lineStudy in LineStudies)
                {
                    clone.LineStudies.Add(lineStudy.Clone() as LineStudy);
                }

                clone.Indicators = new List<Indicator>();
                foreach (var indicator in Indicators)
                {
                    clone.Indicators.Add(indicator.Clone() as Indicator);
                }

                clone.PeriodsIDs = new List<StringBoolFlag>();
                foreach (var period in PeriodsIDs)
                {
                    // Each flag is rebuilt from its Key and Value, so the clone's flags are
                    // separate objects with the same contents.
                    clone.PeriodsIDs.Add(new StringBoolFlag(period.Key, period.Value));
                }

                clone.TableValuesColumns = new List<TableValuesColumn>();
                foreach (var tableValuesColumn in this.TableValuesColumns)
                {
                    // Like the other element clones, this item is only as deep as
                    // TableValuesColumn.Clone makes it.
                    clone.TableValuesColumns.Add(tableValuesColumn.Clone() as TableValuesColumn);
                }
            }

            // The order of every list matches the original, because each one is copied by in-order
            // enumeration.
            return clone;
        }

        #endregion
    }
}
