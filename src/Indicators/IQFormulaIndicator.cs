/*
 * Runs a formula, chosen by this indicator's name, over the indicator's own data and turns the
 * result into chart output. The first returned series is drawn by the indicator itself, and each
 * further series gets its own formula-series indicator. Symbols and announcements from the result
 * are placed on chart panels. Handlers of the result event receive the raw result before
 * PostCalculate finishes the calculation.
 */
using IUV.Engine.IQFormula;
using System;
using System.Linq;
using System.Windows.Media;

namespace JalvaDor.Indicators
{
    public class IQFormulaIndicator : Indicator
    {
        private string _indicatorName;

        /// <summary>
        /// Fallback palette for series without a color of their own; the entry is chosen by the
        /// absolute hash of the series key modulo the table length.
        /// </summary>
        public static Color[] ColorTable = new Color[]
        {
            Color.FromRgb(255, 174, 201),
            Color.FromRgb(255, 201, 14),
            Color.FromRgb(255, 141, 30),
            Color.FromRgb(12, 174, 230)
        };

        /// <summary>
        /// Raised on every calculation whose formula result is not null, even when the result has
        /// no series.
        /// </summary>
        public event EventHandler<IQFormulaIndicatorResultEventArgs> IQFormulaIndicatorResultEvent;

        public IQFormulaIndicator(string name, string key, ChartPanel chartPanel) : base(key, chartPanel)
        {
            this.IndicatorType = IndicatorType.IQFormula;
            this.IndicatorName = name;

            this.Init();
        }

        public string IndicatorName
        {
            get => _indicatorName;
            private set => _indicatorName = value;
        }

        /// <summary>
        /// Returns false when there are no records or the formula gives no result; otherwise
        /// returns PostCalculate's outcome, which is also stored in _trueAction.
        /// </summary>
        protected override bool TrueAction()
        {
            if (this._series.RecordCount == 0)
            {
                return false;
            }

            var result = IQFormula.Calculate(this.IndicatorName, this);
            // Earlier extra series are cleared before the null check, so a failed formula still
            // removes them.
            this.ClearIQFormulaDataSeries();
            if (result == null)
            {
                return false;
            }

            if(result.Series != null && result.Series.Count > 0)
            {
                var series = result.Series.FirstOrDefault();

                // ObjectId joins the indicator name and the first series key, so a name "RSI" with
                // key "main" gives "RSI-main".
                this.ObjectId = $"{this.IndicatorName}-{series.Key}";
                this.ForceLinearChart = true;

                if (series.Value.Color != null)
                {
                    this.StrokeColor = GetColorFromString(series.Value.Color);
                }
                else
                {
                    // A key whose hash is 7 gives 7 % 4 = 3, which selects the blue entry (12,
                    // 174, 230).
                    this.StrokeColor = ColorTable[Math.Abs(series.Key.GetHashCode()) % ColorTable.Length];
                }

                // Values are matched to DateTimeArray by position, so a series must not be longer
                // than that array.
                for (var j = 0; j < series.Value.Value.Length; j++)
                {
                    this.AddValue(this.DateTimeArray[j], series.Value.Value[j]);
                }

                // Skip(1) leaves out the first key, which the indicator itself has already drawn.
                foreach (var key in result.Series.Keys.Skip(1))
                {
                    var indicatorData = result.Series[key];

                    var indicator = (FormulaSeriesIndicator)this.CreateFormulaSeries(key);

                    if (indicatorData.Color != null)
                    {
                        indicator.SetStrokeColor(GetColorFromString(indicatorData.Color), false);
                    }
                    else
                    {
                        indicator.SetStrokeColor(ColorTable[Math.Abs(key.GetHashCode()) % ColorTable.Length], false);
                    }

                    indicator.SetStrokeThickness(this.StrokeThickness, false);
                    indicator.ForceLinearChart = true;

                    for (var k = 0; k < indicatorData.Value.Length; k++)
                    {
                        indicator.AddValue(this.DateTimeArray[k], indicatorData.Value[k]);
                    }
                }

                if (result.Symbols != null && result.Symbols.Length > 0)
                {
                    foreach (var symbol in result.Symbols)
                    {
                        // The symbol's type name is matched to SymbolType without regard to case;
                        // Enum.Parse throws if no member matches.
                        var type = (SymbolType)Enum.Parse(typeof(SymbolType), symbol.Type.ToString(), true);
                        // MainChart symbols go on panel 0, BaseChart symbols on the panel of the
                        // "ohlc" series, and Current symbols on this indicator's panel; other
                        // overlay types add nothing. Each symbol is 15 by 15, has a new GUID name,
                        // and starts and ends at the same index and value.
                        switch (symbol.OverlayType)
                        {
                            case OverlayType.MainChart:
                                var s0 = this._series.CreateSymbolObject(type, Guid.NewGuid().ToString(), 0, new System.Windows.Size(15, 15));
                                s0.SetXYValues(symbol.Index, symbol.Value, symbol.Index, symbol.Value);
                                break;
                            case OverlayType.BaseChart:
                                var p = this._series.GetSeriesByName("ohlc")?.Panel;
                                if (p == null)
                                {
                                    // Leaves out only this symbol when no "ohlc" series exists;
                                    // the loop goes on to the next one.
                                    continue;
                                }
                                var s1 = this._series.CreateSymbolObject(type, Guid.NewGuid().ToString(), p.Index, new System.Windows.Size(15, 15));
                                s1.SetXYValues(symbol.Index, symbol.Value, symbol.Index, symbol.Value);
                                break;
                            case OverlayType.Current:
                                var s2 = this._series.CreateSymbolObject(type, Guid.NewGuid().ToString(), this.Panel.Index, new System.Windows.Size(15, 15));
                                s2.SetXYValues(symbol.Index, symbol.Value, symbol.Index, symbol.Value);
                                break;
                        }

                    }
                }

                if (result.Announcements != null && result.Announcements.Length > 0)
                {
                    foreach (var announcement in result.Announcements)
                    {
                        var a0 = this._chartPanel.GetAnnouncementCanvasPanel().AddAnnouncement(announcement.Title, announcement.Content, Guid.NewGuid().ToString(), 0);
                        // Announcements are placed by index alone, with Y fixed at 0.
                        a0.SetXYValues(announcement.Index, 0, announcement.Index, 0);
                    }
                }
            }

            this.IQFormulaIndicatorResultEvent?.Invoke(this, new IQFormulaIndicatorResultEventArgs(result));

            return this._trueAction = this.PostCalculate();
        }

        private Color GetColorFromString(string color)
        {
            // Accepts any color text that WPF's ColorConverter can read, such as a name or a hex
            // value, and throws on text it cannot parse.
            return (Color)ColorConverter.ConvertFromString(color);
        }
    }

    /// <summary>
    /// Carries the formula result to subscribers of IQFormulaIndicatorResultEvent.
    /// </summary>
    public class IQFormulaIndicatorResultEventArgs
        : EventArgs
    {
        private FormulaResult _result;

        public IQFormulaIndicatorResultEventArgs(FormulaResult result)
        {
            this.Result = result;
        }

        public FormulaResult Result { get => _result; set => _result = value; }
    }
}
