namespace JalvaDor
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Resources;

    using JalvaDor.Controls;
    using JalvaDor.Extensions;
    using JalvaDor.Indicators;
    using JalvaDor.LineStudies;
    using JalvaDor.PriceStyles;
    using JalvaDor.Serialization;

    using Encoding = System.Text.Encoding;

    #endregion

    /// <summary>
    /// Represents a bad Tick feature.
    /// </summary>
    public class BadTick : ISerializer<Serialization.DataObjects.BadTick>
    {
        #region Fields

        /// <summary>
        /// Stores the Uri for the Bad Tick cursor image
        /// </summary>
        private const string _uriBadTickCursor = "pack://application:,,,/JalvaDor.StockChartX;component/Themes/Cursor/BadTick.cur";

        /// <summary>
        /// Stores the tag for the symbol used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_SYMBOL;

        /// <summary>
        /// Stores the tag for the period used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_PERIOD;

        /// <summary>
        /// Stores the tag for the nominal value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_NOMINAL;

        /// <summary>
        /// Stores the tag for the current Date value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_DATENOW;

        /// <summary>
        /// Stores the tag for the current time value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_TIMENOW;

        /// <summary>
        /// Stores the tag for the date value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_DATE;

        /// <summary>
        /// Stores the tag for the time value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_TIME;

        /// <summary>
        /// Stores the tag for the close value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_CLOSE;

        /// <summary>
        /// Stores the tag for the high value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_HIGH;

        /// <summary>
        /// Stores the tag for the low value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_LOW;

        /// <summary>
        /// Stores the tag for the open value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_OPEN;

        /// <summary>
        /// Stores the tag for the quantity value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_QTT;

        /// <summary>
        /// Stores the tag for the volume value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_VTT;

        /// <summary>
        /// Stores the tag for the negotiations value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_NEG;

        /// <summary>
        /// Stores the tag for the bank lots value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_CAB;

        /// <summary>
        /// Stores the tag for the contracts negotiated value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_CNG;

        /// <summary>
        /// Stores the tag for the session times value used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_TIMES;

        /// <summary>
        /// Stores the tag for the indicators used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_INDICATORS;

        /// <summary>
        /// Stores the tag for the option that defines if Bad Tick will consider the Saturdays in the Tick's calculation.
        /// </summary>
        private static readonly string TAG_SHOW_SATURDAYS;

        /// <summary>
        /// Stores the tag for the option that defines if Bad Tick will consider the Sundays in the Tick's calculation.
        /// </summary>
        private static readonly string TAG_SHOW_SUNDAYS;

        /// <summary>
        /// Stores the separator used in the content string
        /// </summary>
        private static readonly string TAG_SEPARATOR;

        /// <summary>
        /// Stores the separator used in the content string
        /// </summary>
        private static readonly string CONTENT_SEPARATOR;

        /// <summary>
        /// Stores the new line used in the content string
        /// </summary>
        private static readonly string CONTENT_NEW_LINE;

        /// <summary>
        /// Stores the tag for the version used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_VERSION;

        /// <summary>
        /// Stores the tag for the deferred quote used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_DEFERRED;

        /// <summary>
        /// Stores the tag for the formula used to create the Bad Tick
        /// </summary>
        private static readonly string TAG_FORMULA;

        /// <summary>
        /// Stores the cursor for the Bad Tick
        /// </summary>
        private Cursor _badTickcursor;

        /// <summary>
        /// Stores the logon
        /// </summary>
        private string logon;

        /// <summary>
        /// Stores the user name
        /// </summary>
        private string name;

        /// <summary>
        /// Stores the telephone
        /// </summary>
        private string phone;

        /// <summary>
        /// Stores the email
        /// </summary>
        private string email;

        /// <summary>
        /// Stores the symbol in the Bad Tick
        /// </summary>
        private string symbol;

        /// <summary>
        /// Stores the date when the Bad Tick has been created
        /// </summary>
        private DateTime dateCollected;

        /// <summary>
        /// Stores the tick
        /// </summary>
        private Tick tick;
        
        /// <summary>
        /// Stores the current formatted content
        /// </summary>
        private string contentFormatted;

        /// <summary>
        /// Stores a value which indicates if the initialization process must be complete
        /// </summary>
        private bool showInstruction;

        /// <summary>
        /// Stores the reference for the StockChartX
        /// </summary>
        private StockChartX chart;

        /// <summary>
        /// Stores the comments
        /// </summary>
        private string comments;

        /// <summary>
        /// Stores the chart period
        /// </summary>
        private PeriodType period;

        /// <summary>
        /// Stores a value which indicates if the chart is nominal
        /// </summary>
        private bool isNominal;

        /// <summary>
        /// Stores the current bad tick mode
        /// </summary>
        private BadTickMode badTickMode;

        #endregion

        #region Constructor

        /// <summary>
        /// The tags of the content and its separators are hidden strings that nothing here sets:
        /// each gets an opaque text of its own (as the hidden-string accessors give), so none is
        /// empty and a tag that the content does not hold leaves it as it is.
        /// </summary>
        static BadTick()
        {
            // Every tag and separator set here is later passed to Regex.Replace as a pattern, so
            // its characters follow regular-expression syntax, not literal matching. The order of
            // the replacements in GetContentFormatted decides what happens when one tag's pattern
            // matches text that an earlier replacement inserted.
            TAG_SYMBOL = ColorExtensions.Ⴈ(null, 1, 0, 0);
            TAG_PERIOD = ColorExtensions.Ⴈ(null, 2, 0, 0);
            TAG_NOMINAL = ColorExtensions.Ⴈ(null, 3, 0, 0);
            TAG_DATENOW = ColorExtensions.Ⴈ(null, 4, 0, 0);
            TAG_TIMENOW = ColorExtensions.Ⴈ(null, 5, 0, 0);
            TAG_DATE = ColorExtensions.Ⴈ(null, 6, 0, 0);
            TAG_TIME = ColorExtensions.Ⴈ(null, 7, 0, 0);
            TAG_CLOSE = ColorExtensions.Ⴈ(null, 8, 0, 0);
            TAG_HIGH = ColorExtensions.Ⴈ(null, 9, 0, 0);
            TAG_LOW = ColorExtensions.Ⴈ(null, 10, 0, 0);
            TAG_OPEN = ColorExtensions.Ⴈ(null, 11, 0, 0);
            TAG_QTT = ColorExtensions.Ⴈ(null, 12, 0, 0);
            TAG_VTT = ColorExtensions.Ⴈ(null, 13, 0, 0);
            TAG_NEG = ColorExtensions.Ⴈ(null, 14, 0, 0);
            TAG_CAB = ColorExtensions.Ⴈ(null, 15, 0, 0);
            TAG_CNG = ColorExtensions.Ⴈ(null, 16, 0, 0);
            TAG_TIMES = ColorExtensions.Ⴈ(null, 17, 0, 0);
            TAG_INDICATORS = ColorExtensions.Ⴈ(null, 18, 0, 0);
            TAG_SHOW_SATURDAYS = ColorExtensions.Ⴈ(null, 19, 0, 0);
            TAG_SHOW_SUNDAYS = ColorExtensions.Ⴈ(null, 20, 0, 0);
            TAG_SEPARATOR = ColorExtensions.Ⴈ(null, 21, 0, 0);
            CONTENT_SEPARATOR = ColorExtensions.Ⴈ(null, 22, 0, 0);
            CONTENT_NEW_LINE = ColorExtensions.Ⴈ(null, 23, 0, 0);
            TAG_VERSION = ColorExtensions.Ⴈ(null, 24, 0, 0);
            TAG_DEFERRED = ColorExtensions.Ⴈ(null, 25, 0, 0);
            TAG_FORMULA = ColorExtensions.Ⴈ(null, 26, 0, 0);
        }

        /// <summary>
        /// Initializes a new instance of the BadTick class
        /// </summary>
        /// <param name="chart">A reference for the StockChartX</param>
        public BadTick(StockChartX chart)
        {
            // The strings start empty rather than null. Logon stays null until Collect sets it.
            this.Chart = chart;
            this.Name = string.Empty;
            this.Phone = string.Empty;
            this.Email = string.Empty;
            this.Comments = string.Empty;
            this.ContentFormatted = string.Empty;
            this.ShowInstruction = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a cursor for the bad tick
        /// </summary>
        private Cursor BadTickCursor
        {
            // The cursor is loaded once and cached. If the packed resource gives no stream, Cross
            // is cached instead, and the resource is not looked up again.
            get
            {
                if (this._badTickcursor != null)
                {
                    return this._badTickcursor;
                }

                StreamResourceInfo resource = Application.GetResourceStream(new Uri(_uriBadTickCursor));

                if (resource != null && resource.Stream != null)
                {
                    this._badTickcursor = new Cursor(resource.Stream);
                }

                if (this._badTickcursor == null)
                {
                    this._badTickcursor = Cursors.Cross;
                }

                return this._badTickcursor;
            }
        }

        /// <summary>
        /// Gets or sets a reference for the StockChartX that encapsulate the BadTick system
        /// </summary>
        public StockChartX Chart
        {
            get => this.chart;

            set
            {
                this.chart = value;
            }
        }

        /// <summary>
        /// Gets or sets the logon
        /// </summary>
        public string Logon
        {
            get => this.logon;
            set => this.logon = value;
        }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name
        {
            get => this.name;
            set => this.name = value;
        }

        /// <summary>
        /// Gets or sets the telephone
        /// </summary>
        public string Phone
        {
            get => this.phone;
            set => this.phone = value;
        }

        /// <summary>
        /// Gets or sets the email
        /// </summary>
        public string Email
        {
            get => this.email;
            set => this.email = value;
        }

        /// <summary>
        /// Gets or sets the comments of this Bad Tick
        /// </summary>
        public string Comments
        {
            get => this.comments;

            set
            {
                this.comments = value;
            }
        }

        /// <summary>
        /// Gets or sets the symbol of the BadTick
        /// </summary>
        public string Symbol
        {
            get => this.symbol;
            set => this.symbol = value;
        }

        /// <summary>
        /// Gets or sets the chart period
        /// </summary>
        public PeriodType Period
        {
            get => this.period;

            set
            {
                this.period = value;
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates if the chart is nominal
        /// </summary>
        public bool IsNominal
        {
            get => this.isNominal;

            set
            {
                this.isNominal = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the Date when the Bad Tick started to be collected
        /// </summary>
        public DateTime DateCollected
        {
            get => this.dateCollected;
            set => this.dateCollected = value;
        }

        /// <summary>
        /// Gets or sets the Tick created from the BadTick
        /// </summary>
        public Tick Tick
        {
            get => this.tick;
            set => this.tick = value;
        }

        /// <summary>
        /// Gets or sets the formatted content of this Bad Tick
        /// </summary>
        public string ContentFormatted
        {
            get => this.contentFormatted;
            private set => this.contentFormatted = value;
        }

        /// <summary>
        /// Gets or sets a value which indicates if the initialization process must be complete
        /// </summary>
        public bool ShowInstruction
        {
            get => this.showInstruction;
            set => this.showInstruction = value;
        }

        /// <summary>
        /// Gets the current bad tick mode
        /// </summary>
        public BadTickMode BadTickMode
        {
            get => this.badTickMode;

            private set
            {
                this.badTickMode = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the cursor application to match the BadTick cursor
        /// </summary>
        public void ShowCursor()
        {
            // Reading BadTickCursor loads the cursor the first time. Equal cursors are not
            // assigned again.
            if (Mouse.OverrideCursor == this.BadTickCursor)
            {
                return;
            }

            Mouse.OverrideCursor = this.BadTickCursor;
        }

        /// <summary>
        /// Reset the cursor application
        /// </summary>
        public void ResetCursor() => Mouse.OverrideCursor = Cursors.Arrow;

        /// <summary>
        /// Starts the initialization of the Bad Tick system
        /// </summary>
        public void Start() => this.ShowDialogInstruction();

        /// <summary>
        /// Shows the dialog with the initialization's instructions
        /// </summary>
        public void ShowDialogInstruction()
        {
            // When the instructions were turned off, which is persisted by Serialize, collecting
            // starts straight away with no dialog.
            if (!this.ShowInstruction)
            {
                this.StartCollect();

                return;
            }

            // The mode is set before the dialog is shown, so code reacting to the dialog sees
            // Instruction.
            this.BadTickMode = BadTickMode.Instruction;

            var instruction = new BadTickInfoControl(this.Chart);

            this.Chart.ShowInteropDialog(instruction);
        }

        /// <summary>
        /// Shows the dialog that notifies the end of the tick creation
        /// </summary>
        public void ShowDialogNotification()
        {
            this.BadTickMode = BadTickMode.Notify;

            System.Windows.Controls.UserControl instruction = new BadTickNotifyControl(this.Chart);

            this.Chart.ShowInteropDialog((BadTickNotifyControl)instruction);
        }

        /// <summary>
        /// Shows the dialog that notifies the results of the transmission
        /// </summary>
        /// <param name="status">The current status</param>
        public void ShowDialogStatus(BadTickMessageStatus status)
        {
            this.BadTickMode = BadTickMode.Transmit;

            BadTickStatusControl instruction = new BadTickStatusControl(status);
            
            this.Chart.ShowInteropDialog(instruction);
        }

        /// <summary>
        /// Starts to collect the Bad Tick information
        /// </summary>
        public void StartCollect()
        {
            this.BadTickMode = BadTickMode.Collect;

            // The cursor is shown only when this chart's BadTick refers back to this same chart.
            // Otherwise the chart's own cursor is reset, but collecting still proceeds and the
            // inspector still opens.
            if (this.Chart.BadTick.Chart == this.Chart)
            {
                Point position = Mouse.GetPosition(this.Chart);

                // Mouse.GetPosition is relative to the chart, so a negative X or Y means the
                // pointer is left of or above it. Only the left and top edges are tested here, and
                // the cursor is set only when both coordinates are zero or more.
                if (position.X >= 0 && position.Y >= 0)
                {
                    this.ShowCursor();
                }
            }
            else
            {
                this.Chart.ResetCursor();
            }

            this.ShowInspector();
        }

        /// <summary>
        /// Collects the bad tick information
        /// </summary>
        /// <param name="point">The point represented in the chart</param>
        public void Collect(Point point)
        {
            ChartPoint chartPoint;
            DateTime xDateTime;

            // Clearing first drops the comments and the previous tick, so each click starts a
            // fresh record. Name, phone, email and ShowInstruction are kept.
            this.Clear();
            this.Logon = StockChartX.UserLogin;
            this.IsNominal = this.Chart.ShowNominalValues;
            this.Period = this.Chart.PeriodType;
            this.Symbol = this.Chart.MainSymbol.Code;
            // DateCollected is local wall-clock time at the click, while the tick date comes from
            // the chart's X axis.
            this.DateCollected = DateTime.Now;

            // The pixel position is converted to a bar date through the main panel, and every
            // field below is read at that single date.
            chartPoint = new ChartPoint(this.Chart.GetMainPanel());
            chartPoint.XPixel = point.X;
            chartPoint.YPixel = point.Y;

            xDateTime = chartPoint.XDateTime;

            this.Tick = new Tick();
            this.Tick.Date = chartPoint.XDateTime;
            this.Tick.Open = this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.Open);
            this.Tick.High = this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.High);
            this.Tick.Low = this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.Low);
            this.Tick.Close = this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.Close);
            this.Tick.Quantity = this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.Quantity);
            // Volume is read from the main symbol's volume series rather than through
            // GetValueByTimeStamp. It is 0 when the symbol has no volume series.
            this.Tick.Volume = this.GetVolumeBySeries(xDateTime);
            // The cast truncates toward zero, e.g. 12.7 becomes 12. Missing values are already 0
            // at this point.
            this.Tick.TradeCount = (long)this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.TradeCount);
            this.Tick.OpenInterest = this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.OpenInterest);
            this.Tick.TradeContracts = this.GetPriceBySeries(xDateTime, SeriesTypeOHLC.TradedContracts);
            // The content is built after every tick field is set, because the template is filled
            // from this.Tick.
            this.ContentFormatted = this.GetContentFormatted();

            // Ending the collect resets the cursor and moves to the Notify mode.
            this.EndCollect();
        }

        /// <summary>
        /// Ends the Bad Tick creation
        /// </summary>
        public void EndCollect()
        {
            this.ResetCursor();
            this.ShowDialogNotification();
        }

        /// <summary>
        /// Cancels the Bad Tick creation process
        /// </summary>
        public void CancelCollect()
        {
            // Cancelling only acts while collecting. In Instruction, Notify or Transmit mode it
            // does nothing.
            if (this.BadTickMode != BadTickMode.Collect)
            {
                return;
            }

            this.Chart.EnabledBadTick = false;
        }

        /// <summary>
        /// Stops the process of tick creation
        /// </summary>
        public void Stop()
        {
            // The mode goes to None first, then the cursor, the inspector panel and the collected
            // data are reset.
            this.BadTickMode = BadTickMode.None;
            this.ResetCursor();
            this.Chart.HideInspectorPanel();
            this.Clear();
        }

        /// <summary>
        /// Clears the Bad Tick to its initial state
        /// </summary>
        public void Clear()
        {
            this.Comments = string.Empty;
            this.Symbol = string.Empty;
            this.Period = PeriodType.Undefined;
            this.IsNominal = false;
            this.DateCollected = DateTime.MinValue;
            this.Tick = new Tick();
            this.ContentFormatted = string.Empty;
        }

        /// <summary>
        /// Serializes the current Bad Tick in a larger class structure
        /// </summary>
        /// <param name="serialized">Indicates the class that receives the information</param>
        /// <returns>Returns the object that contains the Bad Tick information</returns>
        public Serialization.DataObjects.BadTick Serialize(Serialization.DataObjects.BadTick serialized = null)
        {
            // A passed object is filled in place and returned; null creates a new one. Only the
            // contact fields and ShowInstruction are written. The tick, symbol and comments are
            // never persisted.
            Serialization.DataObjects.BadTick b = serialized;

            if (b == null)
            {
                b = new Serialization.DataObjects.BadTick();
            }

            b.Name = this.Name;
            b.Phone = this.Phone;
            b.Email = this.Email;
            b.ShowInstruction = this.ShowInstruction;

            return b;
        }

        /// <summary>
        /// Fills all the Bad Tick information with a previously saved Serialized object
        /// </summary>
        /// <param name="source">Indicates the object that contains the information</param>
        public void Deserialize(Serialization.DataObjects.BadTick source)
        {
            // A null source leaves every current value unchanged.
            if (source == null)
            {
                return;
            }

            this.Name = source.Name;
            this.Phone = source.Phone;
            this.Email = source.Email;
            this.ShowInstruction = source.ShowInstruction;
        }


        /// <summary>
        /// Shows the BadTic Inspector
        /// </summary>
        private void ShowInspector()
        {
            this.Chart.ShowInspectorPanel(true);
        }

        /// <summary>
        /// Gets the tick content formatted
        /// </summary>
        /// <returns>Returns the formatted content</returns>
        private string GetContentFormatted()
        {
            string rst;
            // Each step replaces every match of one tag in the localized template. Values inserted
            // earlier, such as the symbol code or trade-period descriptions, are scanned again by
            // every later tag, and "$" sequences in any replacement text are read as Regex
            // substitutions.
            rst = CultureResource.BADTICK_CONTENT;

            // Add the version numbers
            rst = Regex.Replace(rst, TAG_VERSION, this.Chart == null || string.IsNullOrEmpty(this.Chart.VersionCode) ? string.Empty : string.Concat(CultureResource.BADTICK_VERSION, "", this.Chart.VersionCode, ""), RegexOptions.IgnoreCase);

            // DeferredQuote
            rst = Regex.Replace(rst, TAG_DEFERRED, this.Chart != null && this.Chart.MainSymbol != null && this.Chart.MainSymbol.IsDelayMode ? CultureResource.BADTICK_DIFERRED : string.Empty, RegexOptions.IgnoreCase);

            // Symbol
            rst = Regex.Replace(rst, TAG_SYMBOL, this.Chart.MainSymbol.Code, RegexOptions.IgnoreCase);

            // Period
            rst = Regex.Replace(rst, TAG_PERIOD, this.Chart.GetPeriodDescription(null), RegexOptions.IgnoreCase);

            // Nominal
            rst = Regex.Replace(rst, TAG_NOMINAL, this.IsNominal ? CultureResource.BADTICK_NOMINAL : CultureResource.BADTICK_ADJUSTED, RegexOptions.IgnoreCase);

            // Formula
            string formulaContent = this.Chart != null && this.Chart.MainSymbol != null && this.Chart.FormulaConfig != null && this.Chart.FormulaConfig.ApplyFormula && this.Chart.MainSymbol.IsFormulaEnabled
                ? string.Format(CONTENT_NEW_LINE + CultureResource.BADTICK_FORMULA, this.Chart.FormulaConfig.GetFormulaOperationToString(), this.Chart.FormulaConfig.ToString())
                : string.Empty;

            rst = Regex.Replace(rst, TAG_FORMULA, formulaContent, RegexOptions.IgnoreCase);

            #region Times

            if (this.Chart != null && this.Chart.ShowTradesOnWeekends)
            {
                // These three weekend tags are replaced without IgnoreCase, unlike the other tags,
                // so only an exact-case match in the template is replaced.
                rst = Regex.Replace(rst, TAG_SHOW_SATURDAYS, this.Chart.CanShowTradesOnSaturdays ? CultureResource.BAD_TICK_SATURDAYS_ENABLED_MESSAGE : CultureResource.BAD_TICK_SATURDAYS_DISABLED_MESSAGE);
                // The separator tag sits between the Saturday and Sunday texts. It must be
                // replaced here, with the weekend tags, in both branches, so that no bare
                // separator tag remains in the content.
                rst = Regex.Replace(rst, TAG_SEPARATOR, CONTENT_SEPARATOR);
                // The Sunday text carries a trailing new line, so only the enabled-weekends layout
                // ends this part with a line break.
                rst = Regex.Replace(rst, TAG_SHOW_SUNDAYS, (this.Chart.CanShowTradesOnSundays ? CultureResource.BAD_TICK_SUNDAYS_ENABLED_MESSAGE : CultureResource.BAD_TICK_SUNDAYS_DISABLED_MESSAGE) + CONTENT_NEW_LINE);
            }
            else
            {
                // With weekend trades off, all three weekend tags and their separator are removed
                // together, which leaves no gap or stray separator.
                rst = Regex.Replace(rst, TAG_SHOW_SATURDAYS, string.Empty);
                rst = Regex.Replace(rst, TAG_SEPARATOR, string.Empty);
                rst = Regex.Replace(rst, TAG_SHOW_SUNDAYS, string.Empty);
            }

            // The times tag is resolved before the date, time and number tags, so any of those
            // tags inside a trade-period description would still be replaced afterwards.
            this.ValidateSetTimesContent(ref rst);

            #endregion

            #region Date Time

            // Date now
            rst = Regex.Replace(rst, TAG_DATENOW, this.DateCollected.ToString(""), RegexOptions.IgnoreCase);

            // Time now
            rst = Regex.Replace(rst, TAG_TIMENOW, this.DateCollected.ToString(""), RegexOptions.IgnoreCase);

            // Date
            rst = Regex.Replace(rst, TAG_DATE, this.Tick.Date.ToString(""), RegexOptions.IgnoreCase);

            // Time
            rst = Regex.Replace(rst, TAG_TIME, this.Tick.Date.ToString(""), RegexOptions.IgnoreCase);

            #endregion

            #region Numbers

            // Close
            rst = Regex.Replace(rst, TAG_CLOSE, this.Tick.Close.ToString(this.Chart.DefaultNumericFormat), RegexOptions.IgnoreCase);

            // High
            rst = Regex.Replace(rst, TAG_HIGH, this.Tick.High.ToString(this.Chart.DefaultNumericFormat), RegexOptions.IgnoreCase);

            // Low
            rst = Regex.Replace(rst, TAG_LOW, this.Tick.Low.ToString(this.Chart.DefaultNumericFormat), RegexOptions.IgnoreCase);

            // Open
            rst = Regex.Replace(rst, TAG_OPEN, this.Tick.Open.ToString(this.Chart.DefaultNumericFormat), RegexOptions.IgnoreCase);

            // Quantity
            rst = Regex.Replace(rst, TAG_QTT, this.Tick.Quantity.ToString(""), RegexOptions.IgnoreCase);

            // Volume
            rst = Regex.Replace(rst, TAG_VTT, this.Tick.Volume.ToString(""), RegexOptions.IgnoreCase);

            // Number Of Trades
            rst = Regex.Replace(rst, TAG_NEG, this.Tick.TradeCount.ToString(""), RegexOptions.IgnoreCase);

            // Open Interest
            rst = Regex.Replace(rst, TAG_CAB, this.Tick.OpenInterest.ToString(""), RegexOptions.IgnoreCase);

            // Contracts Traded
            rst = Regex.Replace(rst, TAG_CNG, this.Tick.TradeContracts.ToString(""), RegexOptions.IgnoreCase);

            #endregion

            #region Indicators

            // Indicators are looked up at the bar date under the click, not at the collection
            // time. They are resolved last, so their labels are not scanned by any earlier tag.
            this.ValidateSetIndicatorsContent(ref rst, this.Tick.Date);

            #endregion

            return rst;
        }

        /// <summary>
        /// Validates the set of indicators to be used in the tick creation and returns the tag's content for it
        /// </summary>
        /// <param name="content">The Content that will receives the result</param>
        /// <param name="date">Indicates the date of the current indicator</param>
        private void ValidateSetIndicatorsContent(ref string content, DateTime date)
        {
            if (this.Chart == null)
            {
                return;
            }

            if (this.Chart.IndicatorsCollection == null)
            {
                return;
            }

            string tagContent = string.Empty;

            foreach (Indicator indicator in this.Chart.IndicatorsCollection)
            {
                // Null and hidden indicators are left out of the content, and so are indicators
                // without a data point at the date.
                if (indicator == null || !indicator.GetVisibilityState(SeriesVisibility.Canvas))
                {
                    continue;
                }

                ChartDataPoint dataPoint = indicator.GetDataPoint(date);

                if (dataPoint == null)
                {
                    continue;
                }

                double val = 0d;
                int? decimalPrecision = indicator.DecimalPrecision;

                // The format is wrapped as a composite item, so "{0:" + format + "}" applies
                // either the indicator's precision or the chart default. For instance, a default
                // of "N2" would render 1234.5 as "1,234.50" under an en-US culture.
                string format = decimalPrecision.HasValue ? string.Format("", decimalPrecision) : this.Chart.DefaultNumericFormat;
                format = "{0:" + format + "}";

                // A point without a usable value is written as 0, so a real zero and a missing
                // value look the same in the content.
                if (NumericValuesExtensions.HasValue(dataPoint.Value))
                {
                    val = dataPoint.Value;
                }

                string valueContent = string.Format(format, val);

                // Only the first entry is written without a leading separator; every later one is
                // prefixed with CONTENT_SEPARATOR.
                if (string.IsNullOrEmpty(tagContent))
                {
                    tagContent = string.Concat(tagContent, indicator.LabelForTable, "", valueContent);
                }
                else
                {
                    tagContent = string.Concat(new[] { tagContent, CONTENT_SEPARATOR, indicator.LabelForTable, "", valueContent });
                }
            }

            // When no indicator qualifies, tagContent is empty and the tag is removed from the
            // content.
            content = Regex.Replace(content, TAG_INDICATORS, tagContent, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Validates the set of times to be used in the tick creation and returns the tag's content for it
        /// </summary>
        /// <param name="content">The Content that will receives the result</param>
        private void ValidateSetTimesContent(ref string content)
        {
            string tagContent = string.Empty;

            // Trade periods are listed only for periods other than daily, weekly and monthly. For
            // those three, tagContent stays empty and the times tag is removed.
            if (this.Chart != null
                && this.Period != PeriodType.Daily
                && this.Period != PeriodType.Weekly
                && this.Period != PeriodType.Monthly)
            {
                // This is an ordinal, case-sensitive comparison against the literal ID. Any other
                // casing falls through to listing the checked trade periods.
                if (string.Equals("IgnoreTradePeriods", this.Chart.TradePeriodsIDs))
                {
                    // tagContent is still empty here, so this is just the header followed by the
                    // ignore description.
                    tagContent = CultureResource.BADTICK_TIMES + tagContent + CultureResource.IGNORE_TRADEPERIODS_DESCRIPTION;
                }
                else
                {
                    foreach (TradePeriodItemConfig tradePeriod in this.Chart.TradePeriodsConfig)
                    {
                        if (!tradePeriod.IsChecked)
                        {
                            continue;
                        }

                        // The header is added once, before the first checked period. When no
                        // period is checked, the tag is removed.
                        if (string.IsNullOrEmpty(tagContent))
                        {
                            tagContent = CultureResource.BADTICK_TIMES + tagContent + tradePeriod.Description;
                        }
                        else
                        {
                            // Later periods are joined with CONTENT_SEPARATOR, e.g. checked
                            // periods A and B give header + "A" + separator + "B".
                            tagContent = tagContent + CONTENT_SEPARATOR + tradePeriod.Description;
                        }
                    }
                }
            }

            content = Regex.Replace(content, TAG_TIMES, tagContent, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Returns the volume of a given series in a given time stamp
        /// </summary>
        /// <param name="xDateTime">The point</param>
        /// <returns>Returns the volume</returns>
        private double GetVolumeBySeries(DateTime xDateTime)
        {
            double volume;

            Series volumeSerie = this.Chart.GetSeries(this.Chart.MainSymbol, SeriesTypeOHLC.Volume);

            if (volumeSerie == null)
            {
                return 0;
            }

            volume = volumeSerie[xDateTime];

            if (!NumericValuesExtensions.HasValue(volume))
            {
                return 0;
            }

            return this.GetValidPrice(volume);
        }

        /// <summary>
        /// Returns the price of a given series in a given time stamp
        /// </summary>
        /// <param name="xDateTime">The point</param>
        /// <param name="seriesType">Indicates the series in which the price will be evalued</param>
        /// <returns>Returns the price</returns>
        private double GetPriceBySeries(DateTime xDateTime, SeriesTypeOHLC seriesType)
        {
            double price;

            // Any main panel that is not a ChartPanel yields 0 for every price field of the tick.
            if (!(this.Chart.GetMainPanel() is ChartPanel))
            {
                return 0;
            }

            price = this.Chart.GetValueByTimeStamp(this.Chart.MainSymbol, seriesType, xDateTime);

            if (!NumericValuesExtensions.HasValue(price))
            {
                return 0;
            }

            return this.GetValidPrice(price);
        }

        /// <summary>
        /// Gets a valid price
        /// </summary>
        /// <param name="price">The price to get valided</param>
        /// <returns>Returns the valid price</returns>
        private double GetValidPrice(double price)
        {
            // NaN, either infinity, double.MinValue (the most negative double) and double.MaxValue
            // all map to 0, so 0 in the content also means "no usable value".
            if (double.IsNaN(price) || double.IsInfinity(price))
            {
                return 0;
            }

            if (price == double.MinValue || price == double.MaxValue)
            {
                return 0;
            }

            return price;
        }

        #endregion
    }
}
