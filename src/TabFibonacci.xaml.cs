/*
 * Code-behind for a Fibonacci settings tab: it takes its binding group from PanelFibonacci,
 * commits or rolls back edits on the backing-up object list, and copies panel values onto a
 * default line study. DefineDefault reads extend, visibility, cross-position and bar-reference
 * settings for any FibonacciBase, then merges the panel's line rows into the study's Lines list,
 * and adds top and bottom extends for FibonacciTime. Percentages typed in the panel are parsed in
 * the current culture and scaled to fractions before lines are matched.
 */
using JalvaDor.CalculatingAlgorithms.Indicators;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators;
using JalvaDor.PriceStyles;
using JalvaDor.Serialization.DataObjects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using FibLine = JalvaDor.PaintObjects.FibonacciLine;
using UserControl = System.Windows.Controls.UserControl;

namespace JalvaDor
{
    public partial class TabFibonacci : UserControl, IChartEditableObject, IUserControlDefault
    {
     
        public TabFibonacci()
        {
            InitializeComponent();

            // The control uses the panel's binding group, so later reads in DefineDefault see the
            // same bound values.
            BindingGroup = PanelFibonacci.GetBindingGroup();
        }
    
        public void HelpEdit()
        {
        }

        public void InitEdit(StockChartX chart)
        {
        }

        public void BeginEdit()
        {
        }

        public void EndEdit()
        {
            // EndEdit and ApplyEdit both accept pending changes; only CancelEdit rolls them back.
            Utils.AcceptChanges(this.GetBackingUpObjectList());
        }

        public void ApplyEdit()
        {
            Utils.AcceptChanges(this.GetBackingUpObjectList());
        }

        public void CancelEdit()
        {
            Utils.RollbackChanges(this.GetBackingUpObjectList());
        }

        public LineStudy DefineDefault(LineStudy defaultObject)
        {
            BindingGroup bindingGroup;
            if (defaultObject is FibonacciBase)
            {
                // Each GetTargetValue call gets the study's current value as its last argument
                // along with the property name.
                bindingGroup = PanelFibonacci.GetBindingGroup();
                (defaultObject as FibonacciBase).ExtendLeft = Utils.GetTargetValue(bindingGroup, ChartPropertyName.EXTEND_LEFT, (defaultObject as FibonacciBase).ExtendLeft);
                (defaultObject as FibonacciBase).ExtendRight = Utils.GetTargetValue(bindingGroup, ChartPropertyName.EXTEND_RIGHT, (defaultObject as FibonacciBase).ExtendRight);
                (defaultObject as FibonacciBase).VisiblePrice = Utils.GetTargetValue(bindingGroup, ChartPropertyName.VISIBLE_PRICE, (defaultObject as FibonacciBase).VisiblePrice);
                (defaultObject as FibonacciBase).VisiblePercentage = Utils.GetTargetValue<bool>(bindingGroup, ChartPropertyName.VISIBLE_PERCENTAGE, (defaultObject as FibonacciBase).VisiblePercentage);
                (defaultObject as FibonacciBase).CrossPosition = Utils.GetTargetEnumValue<CrossPosition>(bindingGroup, ChartPropertyName.CROSS_POSITION, (defaultObject as FibonacciBase).CrossPosition);
                (defaultObject as FibonacciBase).BarReference = Utils.GetTargetEnumValue<BarReference>(bindingGroup, ChartPropertyName.BAR_REFERENCE, (defaultObject as FibonacciBase).BarReference);
                // Lines are updated in the study's own list rather than replaced.
                DefineDefaultFibonacciLines(bindingGroup, (defaultObject as FibonacciBase).Lines);

                // The vertical extend settings are read only when the study is also a
                // FibonacciTime.
                if (defaultObject is FibonacciTime)
                {
                    (defaultObject as FibonacciTime).ExtendTop = Utils.GetTargetValue(bindingGroup, ChartPropertyName.EXTEND_TOP, (defaultObject as FibonacciTime).ExtendTop);
                    (defaultObject as FibonacciTime).ExtendBottom = Utils.GetTargetValue(bindingGroup, ChartPropertyName.EXTEND_BOTTOM, (defaultObject as FibonacciTime).ExtendBottom);
                }
            }

            // Objects that are not FibonacciBase come back unchanged.
            return defaultObject;
        }

        public double ConvertPercentageToValue(object percentageObject)
        {
            // Null gives 0 while unparseable text gives -1, so callers can tell the two apart.
            if (percentageObject == null)
            {
                return 0;
            }

            double value;
            var cultureInfo = CultureInfo.CurrentCulture;
            var valueObj = percentageObject.ToString();
            // Only whitespace, a sign and a decimal point are allowed, so text with thousands
            // separators or an exponent fails and returns -1.
            if (!double.TryParse(valueObj,
            NumberStyles.AllowLeadingWhite |
            NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
            cultureInfo.NumberFormat, out value))
                return -1;
            // Example: "61.8" becomes 0.618 and "38.2" becomes 0.382.
            return Math.Round(value / 100, 3);
        }

        public void Dispose()
        {
        }

        private void DefineDefaultFibonacciLines(BindingGroup binding, List<FibonacciLine> fibonacciLines)
        {
            object activeObject = null;
            object percentageObject = null;
            var defaultList = false;
            double percentage;

            foreach (var fibonacciLine in fibonacciLines)
            {
                // Every line is cleared first, so a line that no panel row matches ends up
                // inactive.
                fibonacciLine.Active = false;
            }

            // An empty list is filled from the panel rows; a non-empty list only has matching
            // lines toggled, and rows with unmatched percentages are ignored.
            if (fibonacciLines.Count == 0)
                defaultList = true;

            for (var i = 0; i < binding.Items.Count; i++)
            {
                // The type test is exact, so subclasses of FibLine are skipped.
                if (binding.Items[i].GetType() != typeof(FibLine)) continue;

                binding.TryGetValue(binding.Items[i], AccountValueName.ACTIVE, out activeObject);
                binding.TryGetValue(binding.Items[i], AccountValueName.PERCENTAGE, out percentageObject);

                // Rows missing either the active flag or the percentage are skipped.
                if (activeObject == null || percentageObject == null) continue;

                percentage = ConvertPercentageToValue(percentageObject);
                if (defaultList)
                    fibonacciLines.Add(new FibonacciLine(percentage, Parse.ToBoolean(activeObject)));
                else
                {
                    // Matching uses exact double equality against the rounded value, so a stored
                    // 0.618 matches "61.8" but 0.61803 would not; with duplicates only the first
                    // match is updated.
                    var currentLine =
                        fibonacciLines.Where(x => x.Percentage == percentage).FirstOrDefault();
                    if (currentLine != null)
                        currentLine.Active = Parse.ToBoolean(activeObject);
                }
            }
        }
    }
}
