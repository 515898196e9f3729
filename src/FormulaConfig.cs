using System;

using JalvaDor.Chart;
using JalvaDor.Extensions;

namespace JalvaDor
{
    /// <summary>
    /// Provides common properties and methods for formulas.
    /// </summary>
    [Serializable]
    public class FormulaConfig : ICloneable, IDisposable
    {
        #region Private Fields

        // the maximum of decimal digits for calculations
        internal const int MAX_DECIMAL_PLACES = 5;

        /// <summary>
        /// Only this reference ties the formula to a chart; Create, Clone and UpdateFrom never copy
        /// it, and Dispose clears it.
        /// </summary>
        private StockChartX _chart = null;
        private bool _enabled = false;
        private bool _apply = true;
        private double _factor1 = 1;
        private FormulaOperations _operation = FormulaOperations.None;
        private double _factor2 = 1;
        private string _symbol2 = string.Empty;
        private int _decimalPlaces = MAX_DECIMAL_PLACES;
        private bool _decimalUsed = false;
        private bool _updateIndicators = true;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this formula is enabled. The default value is false.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this formula apply by default.
        /// </summary>
        public bool ApplyFormula
        {
            get { return _apply; }
            set { _apply = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating the first factor.
        /// </summary>
        public double Factor1
        {
            get { return _factor1; }
            set { _factor1 = value; }
        }

        /// <summary>
        /// Gets or sets the math operation used to calculate the output value.
        /// </summary>
        public FormulaOperations Operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        /// <summary>
        /// Gets or sets the value indicating the second factor.
        /// </summary>
        public double Factor2
        {
            get { return _factor2; }
            set { _factor2 = value; }
        }

        /// <summary>
        /// Gets or sets value indicating the second symbol.
        /// </summary>
        public string Symbol2
        {
            get { return _symbol2; }
            set { _symbol2 = value; }
        }

        /// <summary>
        /// Indicates whether the formula is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Factor1 is always checked; the second factor and symbol count only once an
                // operation is chosen.
                bool valid = FormulaFactory.IsFactorValid(Factor1, MAX_DECIMAL_PLACES);
                if (valid && Operation != FormulaOperations.None)
                {
                    // validate the second factor and the second symbol
                    valid = FormulaFactory.IsFactorValid(Factor2, MAX_DECIMAL_PLACES) && IsSymbolValid;
                }
                return valid;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the symbol is valid
        /// </summary>
        public bool IsSymbolValid
        {
            get
            {
                // Without a chart there is nothing to look symbols up in, so any Symbol2, even an
                // empty one, is accepted.
                if (_chart == null)
                    return true;

                // With no operation the second symbol is not used, so its value does not matter.
                if (Operation == FormulaOperations.None)
                    return true;

                return _chart.IsValidSymbolCode(Symbol2);
            }
        }

        /// <summary>
        /// Gets or sets the maximum of decimal digits for calculations.
        /// </summary>
        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                // No range check is done here, so values outside zero to MAX_DECIMAL_PLACES are
                // stored as given.
                _decimalPlaces = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the decimal value is different than the current series of an active symbol,
        /// for example: if the chart is subscribed with AIG and the symbol to calculate the ratio is IBM
        /// the decimal places for AIG are 2 while IBM are 3, what mean that it is necessary to ajust the
        /// decimal place position.
        /// </summary>
        public bool DecimalPlacesUsed
        {
            get { return _decimalUsed; }
            set { _decimalUsed = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether all attached indicators will be recalculated when
        /// the formula is updated.
        /// </summary>
        public bool RecalculateIndicatorsOnFormulaUpdate
        {
            get { return _updateIndicators; }
            set { _updateIndicators = value; }
        }

        /// <summary>
        /// Gets or sets the data period to update when deflating a symbol.
        /// </summary>
        public FormulaDeflationUpdateOptions DeflationUpdate
        {
            // The getter always returns Minute and the setter drops its value, so copying or
            // comparing this property never changes a result.
            get { return FormulaDeflationUpdateOptions.Minute; }
            set { }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="FormulaConfig"/> class.
        /// </summary>
        public FormulaConfig()
            : base()
        {
            //config
            Enabled = false;
            // These repeat the field initializers, so both give the same defaults.
            ApplyFormula = true;
            //settings
            Factor1 = 1;
            Operation = FormulaOperations.None;
            Factor2 = 1;
            Symbol2 = string.Empty;
            DecimalPlaces = MAX_DECIMAL_PLACES;
            DecimalPlacesUsed = false;
            RecalculateIndicatorsOnFormulaUpdate = true;
        }

        #endregion Constructors

        #region Public Methods

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares the current instance whith other instance
        /// </summary>
        /// <param name="obj">An instance of <see cref="FormulaConfig"/>
        /// to compare to the current instance</param>
        public override bool Equals(object obj)
        {
            // A null argument or one of another type is never equal.
            if (obj != null && obj is FormulaConfig)
            {
                bool equals;
                FormulaConfig statistics = (obj as FormulaConfig);
                // RecalculateIndicatorsOnFormulaUpdate and the chart are not compared, so two
                // configs that differ only in those are equal.
                equals = statistics.DecimalPlaces == DecimalPlaces;
                equals &= statistics.DecimalPlacesUsed == DecimalPlacesUsed;
                equals &= statistics.Enabled == Enabled;
                equals &= statistics.ApplyFormula == ApplyFormula;
                equals &= statistics.Factor1 == Factor1;
                equals &= statistics.Factor2 == Factor2;
                equals &= statistics.Operation == Operation;
                equals &= statistics.Symbol2 == Symbol2;
                // Both sides always return Minute here, so this term never makes the result false.
                equals &= statistics.DeflationUpdate == DeflationUpdate;
                return equals;
            }
            return false;
        }

        /// <summary>
        /// Creates a copy of an existen formula.
        /// </summary>
        /// <param name="formula">An existen formula to create a new intance</param>
        /// <returns>A new isntance of <see cref="FormulaConfig"/></returns>
        public static FormulaConfig Create(FormulaConfig formula)
        {
            // The copy starts with no chart, so its IsSymbolValid is true until SetChart is called
            // on it.
            FormulaConfig result = new FormulaConfig();
            result.Enabled = formula.Enabled;
            result.ApplyFormula = formula.ApplyFormula;
            result.Factor1 = formula.Factor1;
            result.Factor2 = formula.Factor2;
            result.Operation = formula.Operation;
            result.Symbol2 = formula.Symbol2;
            result.DecimalPlaces = formula.DecimalPlaces;
            result.DecimalPlacesUsed = formula.DecimalPlacesUsed;
            result.RecalculateIndicatorsOnFormulaUpdate = formula.RecalculateIndicatorsOnFormulaUpdate;
            // This has no effect because the setter ignores its value; it is kept so the copy
            // mirrors every public setting.
            result.DeflationUpdate = formula.DeflationUpdate;
            return result;
        }

        /// <summary>
        /// Updates the current instance with the same values and settings of the other instance.
        /// </summary>
        /// <param name="formula">The updated instance to make new instance</param>
        public void UpdateFrom(FormulaConfig formula)
        {
            Enabled = formula.Enabled;
            ApplyFormula = formula.ApplyFormula;
            Factor1 = formula.Factor1;
            Factor2 = formula.Factor2;
            Operation = formula.Operation;
            Symbol2 = formula.Symbol2;
            DecimalPlaces = formula.DecimalPlaces;
            DecimalPlacesUsed = formula.DecimalPlacesUsed;
            RecalculateIndicatorsOnFormulaUpdate = formula.RecalculateIndicatorsOnFormulaUpdate;
            // The chart reference is kept as it is; only the formula settings are taken from the
            // other instance.
            DeflationUpdate = formula.DeflationUpdate;
        }

        /// <summary>
        /// Get to formula text without the AESymbol1
        /// </summary>
        /// <returns>Get the text representation for this formula</returns>
        public string GetDisplayText()
        {
            string format = string.Empty;
            string result = string.Empty;
            // An invalid formula gives an empty string rather than partial text.
            if (IsValid)
            {
                if (Operation == FormulaOperations.None)
                {
                    int decimalDigits = GetDecimalDigits(Factor1);
                    // The "P" format multiplies by 100, so a Factor1 of 1 with three digits shows
                    // as 100.000 with a percent sign, and 0.5 shows as 50.000.
                    format = "{0:" + "P" + decimalDigits.ToString() + "}";
                    result = string.Format(format, Factor1);
                }
                else
                {
                    // With an operation, only the operation and the second symbol are shown; the
                    // factors are left out.
                    result = string.Format("{0}:{1}", Operation.ToStringDescription(), Symbol2);
                }
            }
            return result;
        }

        /// <summary>
        /// Creates a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            if (IsValid)
            {
                // This placeholder symbol is used when no chart is set; otherwise the chart's main
                // symbol code replaces it.
                string symbolCode = "$" + CultureResource.SYMBOL;
                string format = GetFormulaFormat(Factor1);
                if (_chart != null)
                {
                    symbolCode = _chart.MainSymbol.Code;
                }
                result = string.Format(format, Factor1, symbolCode);
                if (Operation != FormulaOperations.None)
                {
                    // The leading space separates this text from whatever the caller puts in front
                    // of it.
                    result = " " + result;
                    symbolCode = Symbol2;
                    // An unknown second symbol is shown as the placeholder instead of the code the
                    // user typed.
                    if (!IsSymbolValid)
                    {
                        symbolCode = "$" + CultureResource.SYMBOL;
                    }
                    format = GetFormulaFormat(Factor2);
                    switch (Operation)
                    {
                        // Percent output takes the form " ( <factor1> * <factor2>)", with leading
                        // spaces added once the parentheses are in place.
                        case FormulaOperations.Percent:
                            result = result + (" * " + string.Format(format, Factor2, symbolCode));
                            result = "(" + result;
                            result = " " + result;
                            result = result + ")";
                            break;

                        // Deflation divides the first term by the second, so it does not use the
                        // operation description.
                        case FormulaOperations.Deflation:
                            result = string.Format("{0} / {1}", result, string.Format(format, Factor2, symbolCode));
                            break;

                        // Other operations put their description straight between the two terms,
                        // so that description has to carry its own spacing.
                        default:
                            result += Operation.ToStringDescription();
                            result += string.Format(format, Factor2, symbolCode);
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets a string that represents the operation of this formula.
        /// </summary>
        public string GetFormulaOperationToString()
        {
            switch (Operation)
            {
                // Every operation except None gets the " / " prefix in front of its culture text.
                default:
                    return " / " + Operation.ToStringCulture();
                // With no operation, the caller appends nothing.
                case FormulaOperations.None:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        public object Clone()
        {
            // This is the same as Create, so the clone also has no chart.
            return FormulaConfig.Create(this);
        }

        /// <summary>
        ///  Sets the parent chart.
        /// </summary>
        /// <param name="chart">The parent chart instance.</param>
        public void SetChart(StockChartX chart)
        {
            _chart = chart;
        }

        /// <summary>
        /// Calculates the decimal digits to show/use for conversion
        /// </summary>
        /// <param name="factor">The value factor to calculate to decimal digits</param>
        /// <returns>Zero or more decimal digits for the specified value</returns>
        public int GetDecimalDigits(double factor)
        {
            // At least three decimal digits are always used; more are used only when the factor
            // itself has more, for example 3 when the extension reports 1, and 5 when it reports
            // 5.
            int res = 3;
            int fac = factor.GetDecimalDigits();
            if (res < fac)
            {
                return fac;
            }
            return res;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Creates a percent format for the specified factor.
        /// </summary>
        /// <param name="factor">The value factor to calculate the format</param>
        /// <returns>The composite format to assign for the value</returns>
        private string GetFormulaFormat(double factor)
        {
            // This is the same format GetDisplayText builds, so a factor shows with the same
            // precision in both texts.
            int decimalDigits = GetDecimalDigits(factor);
            return "{0:" + "P" + decimalDigits.ToString() + "}";
        }

        /// <summary>
        /// Release all resources used
        /// </summary>
        public void Dispose()
        {
            // Only the chart reference is released; the settings stay readable after Dispose.
            _chart = null;
        }
        #endregion Private Methods
    }
}
