/*
 * RequestContext describes one data request for a chart symbol: the symbol, period, date range,
 * row limit, normalization and formula settings, plus caller-owned Tag and ExtraInfo objects. A
 * request is built either with defaults or from a symbol, whose chart supplies the period info
 * and, for the main symbol, the formula parameters. Each instance is identified by a GUID string
 * in ID. A shared Empty instance carries the string of Guid.Empty, and Cancel copies that ID onto
 * a request, so IsEmpty then reports true. Clone produces an independent request with a new ID,
 * and ToString returns the ID.
 */
using System;
using Ralo.Diagnostics;

namespace JalvaDor
{
    public partial class RequestContext : ICloneable
    {
        /// <summary>
        /// Backing field for Empty; it is created on the first read of Empty and reused after that.
        /// </summary>
        private static RequestContext _empty;
        private ChartPeriodInfo _periodInfo;
        private string _referenceSymbol;
        private bool _nominalValues;
        private RefSymbolFlags _symbolFlags;
        private DateTime? _normalizationDate;
        private DateTime? _beginDate = null;
        private DateTime? _endDate = null;
        private double? _formulaFactor1;

        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set { _beginDate = value; }
        }

        public string ID
        {
            get;
            private set;
        }

        public static RequestContext Empty
        {
            get
            {
                // Lazy creation. The constructor's random ID is replaced here with the Guid.Empty
                // string, which is the marker that IsEmpty and Cancel rely on.
                if (_empty == null)
                {
                    _empty = new RequestContext();
                    _empty.ID = Guid.Empty.ToString();
                }
                return _empty;
            }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public bool IsEmpty
        {
            // True for Empty itself and for any cancelled request. A newly constructed request has
            // a fresh GUID and so reports false until Cancel is called.
            get { return ID == Empty.ID; }
        }

        public bool IsValid
        {
            get
            {
                // Historical requests need only a begin date, while every other reason also needs
                // an end date. All reasons need a non-empty symbol code and a periodicity other
                // than Undefined.
                if (RequestReason == SeriesRequestReason.HistoricalData)
                {
                    return Symbol.Code.IsNotNullOrEmpty()
                           && BeginDate != null
                           && PeriodInfo.Periodicity != PeriodType.Undefined;
                }
                return Symbol.Code.IsNotNullOrEmpty()
                       && BeginDate != null && EndDate != null
                       && PeriodInfo.Periodicity != PeriodType.Undefined;
            }
        }

        public int? Limit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the period information for the requested data.
        /// </summary>
        public ChartPeriodInfo PeriodInfo
        {
            get { return _periodInfo; }
            set { _periodInfo = value; }
        }

        public SeriesRequestReason RequestReason
        {
            get;
            set;
        }

        public ISymbolInfo Symbol
        {
            get;
            private set;
        }

        public string ReferenceSymbol
        {
            get { return _referenceSymbol; }
            set { _referenceSymbol = value; }
        }

        public bool NominalValues
        {
            get { return _nominalValues; }
            set { _nominalValues = value; }
        }

        public RefSymbolFlags SymbolFlags
        {
            get { return _symbolFlags; }
            set { _symbolFlags = value; }
        }

        public Normalization Normalization
        {
            get;
            set;
        }

        public DateTime? NormalizationDate
        {
            get { return _normalizationDate; }
            set { _normalizationDate = value; }
        }

        public bool FormulaEnabled
        {
            get;
            private set;
        }

        public string FormulaOperation
        {
            get;
            private set;
        }

        public double? FormulaFactor1
        {
            get { return _formulaFactor1; }
            private set { _formulaFactor1 = value; }
        }

        public double? FormulaFactor2
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets a tag object which could be used to recognize the request.
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a trade period table ID.
        /// </summary>
        public int? TradePeriodTableId
        {
            get;
            set;
        }

        public object ExtraInfo
        {
            get;
            set;
        }

        public RequestContext()
        {
            // Each construction draws a new GUID, so two requests with identical settings still
            // differ in ID and ToString.
            ID = Guid.NewGuid().ToString();
            Symbol = StockChartX.EmptySymbolInfo;
            PeriodInfo = ChartPeriodInfo.Empty;
            RequestReason = SeriesRequestReason.Unknown;
            ReferenceSymbol = null;
            NominalValues = false;
        	SymbolFlags = RefSymbolFlags.None;
            Normalization = Normalization.NoNormalization;
            NormalizationDate = null;
            FormulaEnabled = false;
            FormulaOperation = string.Empty;
            TradePeriodTableId = null;
            ExtraInfo = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestContext"/> class.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        public RequestContext(ISymbolInfo symbol)
            : this()
        {
            // The chained this() runs first, giving a fresh ID and defaults that are then
            // overridden. Because symbol.Chart is read directly, passing a null symbol throws a
            // NullReferenceException.
            Symbol = symbol;
            if (symbol.Chart != null)
            {
                var chart = symbol.Chart;

                // The request takes the result of Clone rather than the chart's own PeriodInfo
                // instance. The as cast yields null if Clone returns some other type.
                PeriodInfo = chart.PeriodInfo.Clone() as ChartPeriodInfo;

                // Set the formula parameters for the request
                if (symbol.IsMain || symbol.Code.IsEqualTo(chart.MainSymbol.Code))
                {
                    // Formula fields are filled only when both flags are set, and only for the
                    // main symbol or a symbol whose code matches the main symbol's code. Any other
                    // symbol keeps FormulaEnabled false and an empty operation string.
                    if (chart.FormulaConfig.Enabled && chart.FormulaConfig.ApplyFormula)
                    {
                        var config = chart.FormulaConfig;
                        FormulaEnabled = true;
                        // The operation is stored as its description text, not as the enum value.
                        FormulaOperation = config.Operation.ToStringDescription();
                        FormulaFactor1 = config.Factor1;
                        // Factor2 and the reference symbol are copied only for a real operation;
                        // with FormulaOperations.None they keep their defaults.
                        if (config.Operation != FormulaOperations.None)
                        {
                            FormulaFactor2 = config.Factor2;
                            ReferenceSymbol = config.Symbol2;
                        }
                    }
                }
            }
        }

        public object Clone()
        {
            // The new instance gets its own ID from the constructor, so the clone's ID never
            // equals the source's. Symbol and PeriodInfo are shared by reference. Dates are
            // rebuilt from Ticks, which resets DateTime.Kind to Unspecified, so a Utc begin date
            // comes back with the same ticks but Kind Unspecified. Tag, TradePeriodTableId and
            // ExtraInfo are not assigned and keep their constructor values.
            var cloned = new RequestContext()
            {
                Symbol = this.Symbol,
                BeginDate = this.BeginDate == null ? this.BeginDate : new DateTime?(new DateTime(this.BeginDate.Value.Ticks)),
                EndDate = this.EndDate == null ? this.EndDate : new DateTime?(new DateTime(this.EndDate.Value.Ticks)),
                Limit = this.Limit,
                PeriodInfo = this.PeriodInfo,
                RequestReason = this.RequestReason,
                ReferenceSymbol = this.ReferenceSymbol,
                NominalValues = this.NominalValues,
                SymbolFlags = this.SymbolFlags,
                Normalization = this.Normalization,
                NormalizationDate = this.NormalizationDate,
                FormulaEnabled = this.FormulaEnabled,
                FormulaFactor1 = this.FormulaFactor1,
                FormulaFactor2 = this.FormulaFactor2,
                FormulaOperation = this.FormulaOperation
            };

            return cloned;
        }

        public void Cancel()
        {
            // Cancelling only changes the ID; the other settings stay as they were, and IsEmpty
            // becomes true. Reading Empty here creates the shared instance if it does not exist
            // yet.
            ID = Empty.ID;
        }

        public override string ToString()
        {
            // Returns the ID, so a cancelled request prints the Guid.Empty string.
            return ID;
        }
    }
}
