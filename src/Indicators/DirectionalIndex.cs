/*
 * Computes a directional movement index series for the chart panel. It reads the open, high, low
 * and close series named by the first string parameter and passes them, with the period count, to
 * the Tasdk oscillator. It then appends one value per record, keyed by that record's timestamp.
 * The first periods records get null; the rest take the "DX" column of the result.
 */
namespace JalvaDor.Indicators
{
    public class DirectionalIndex : Indicator
    {
        /// <summary>
        /// ctor
        /// </summary>
        public DirectionalIndex(string name, ChartPanel chartPanel)
            : base(name, chartPanel)
        {
            _indicatorType = IndicatorType.DirectionalIndex;
            Init();
        }

        protected override bool TrueAction()
        {
            int dataRowCount = _chartPanel._chartX.RecordCount;

            if (dataRowCount == 0)
            {
                return false;
            }

            int periods = ParamInt(1);

            // Periods must be between 1 and half the record count. For example, 25 records allow 1
            // to 12, because integer division gives 12.
            if (periods < 1 || periods > dataRowCount / 2)
            {
                ProcessError(
                    "Invalid Periods for indicator " + FullName,
                    IndicatorErrorType.ShowErrorMessage);
                return false;
            }

            string paramStr = ParamStr(0);

            // Get Open, High, Low, Close Field
            Tasdk.Field openField = SeriesToField("Open", paramStr + ".open", dataRowCount);

            // Each field is checked right after it is converted, and the method returns false at
            // the first failure. That happens before Clear, so the indicator's existing values
            // stay in place.
            if (!EnsureField(openField, paramStr + ".open"))
            {
                return false;
            }

            Tasdk.Field highField = SeriesToField("High", paramStr + ".high", dataRowCount);

            if (!EnsureField(highField, paramStr + ".high"))
            {
                return false;
            }

            Tasdk.Field lowField = SeriesToField("Low", paramStr + ".low", dataRowCount);

            if (!EnsureField(lowField, paramStr + ".low"))
            {
                return false;
            }

            Tasdk.Field closeField = SeriesToField("Close", paramStr + ".close", dataRowCount);

            if (!EnsureField(closeField, paramStr + ".close"))
            {
                return false;
            }

            // Fill Field To Recordset
            Tasdk.Navigator nav_Input = new Tasdk.Navigator();

            Tasdk.Recordset rs_Input = new Tasdk.Recordset();
            rs_Input.AddField(openField);
            rs_Input.AddField(highField);
            rs_Input.AddField(lowField);
            rs_Input.AddField(closeField);

            nav_Input.Recordset_ = rs_Input;

            // Call Tasdk
            Tasdk.Oscillator osc_rsi = new Tasdk.Oscillator();

            Tasdk.Recordset rs_output = osc_rsi.DirectionalMovementSystem(nav_Input, rs_Input, periods);

            // Reset Indicator
            Clear();

            _title = "DX";

            // Set Value
            for (int i = 0; i < dataRowCount; ++i)
            {
                double? dx;

                // These are warm-up rows. With periods 14, indexes 0 through 13 get null.
                if (i < periods)
                {
                    dx = null;
                }
                else
                {
                    // Output rows are read at i + 1, so record index i maps to output row i + 1.
                    dx = rs_output.Value("DX", i + 1);                    
                }

                AppendValue(DM.GetTimeStampByIndex(i), dx);
            }

            // The result of PostCalculate is stored in _calculateResult as well as returned.
            return _calculateResult = PostCalculate();
        }

    }

}
