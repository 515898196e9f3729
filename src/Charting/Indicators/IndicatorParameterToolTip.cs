/*
 * Shows an indicator's parameters as "Name = value" lines in a tooltip whose template must contain
 * an ItemsControl named "ItemsControl". The constructor picks the indicator to read from.
 * OnApplyTemplate then finds the items control and fills it. RefreshIfReady refills the list
 * later, but only after the template has been applied.
 */
namespace Charting.Indicators
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;

    using JalvaDor;
    using JalvaDor.Indicators;

    ///<summary>
    /// Implements a tooltip listing an indicator's parameter values.
    /// </summary>
    internal sealed class IndicatorParameterToolTip : ToolTip
    {
        readonly Indicator indicator;
        readonly ObservableCollection<string> parameterLines = new ObservableCollection<string>();
        ItemsControl itemsControl;

        static IndicatorParameterToolTip()
        {
            // Sets the default style key so that a theme style keyed to this type supplies the
            // template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IndicatorParameterToolTip), new FrameworkPropertyMetadata(typeof(IndicatorParameterToolTip)));
        }

        public IndicatorParameterToolTip(Indicator sourceIndicator)
        {
            indicator = sourceIndicator;

            // If the indicator is an ee, parameters are read from its atz instead.
            if (indicator is ee)
            {
                indicator = ((ee)indicator).atz;
            }
        }

        void FillParameters()
        {
            parameterLines.Clear();

            var parameters = StockChartX_IndicatorsParameters.GetIndicatorParameters(indicator.IndicatorType);

            // Sizes the list at one text line plus 4 per parameter; for example, 3 parameters with
            // a text height of 12 give 3 × 16 = 48.
            itemsControl.Height = parameters.Count * (indicator.dgj.bkw.GetTextHeight("W") + 4);

            parameterLines.Clear();

            var index = 0;

            foreach (var parameter in parameters)
            {
                // The running index pairs each parameter with its position, so values follow the
                // order of the parameter list.
                parameterLines.Add(string.Format("{0} = {1}", parameter.Name, indicator.GetParameterValue(index++)));
            }

            itemsControl.ItemsSource = parameterLines;
        }

        internal void RefreshIfReady()
        {
            // Until OnApplyTemplate runs there is no items control to fill, so this call does
            // nothing.
            if (itemsControl == null)
            {
                return;
            }

            FillParameters();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            itemsControl = GetTemplateChild("ItemsControl") as ItemsControl;

            if (itemsControl == null)
            {
                throw new System.NullReferenceException();
            }

            FillParameters();
        }
    }
}
