/*
 * Supplies a modal property-grid editor that lets the user pick a symbol through the chart's own
 * selection dialog. EditValue finds the chart via the edited IndicatorConfig's source indicator,
 * chooses a symbol to preselect, optionally asks the delegate for symbols to exclude, and returns
 * the dialog result. It keeps the old value when there is no chart, no editor service or no
 * choice.
 */
namespace JalvaDor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;

    public class AppSymbolEditor : UITypeEditor
    {
        /// <summary>
        /// Optional callback given the descriptor's Config and Param; its result reaches the dialog
        /// only if it is an IEnumerable&lt;string&gt;.
        /// </summary>
        private ExcludedSymbolsDelegate _getExcludedSymbols;
        /// <summary>
        /// Last chart found by GetChart, reused when a later context yields no indicator.
        /// </summary>
        private StockChartX _referencedChart;

        public AppSymbolEditor(ExcludedSymbolsDelegate getExcludedSymbols = null)
        {
            this._getExcludedSymbols = getExcludedSymbols;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = null;
            IndicatorParameterDescriptor descriptor = null;
            object symbol = null;
            object excluded = null;
            string toSelect = null;
            if (this.GetChart(context) == null)
            {
                return value;
            }
            service = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null)
            {
                return value;
            }
            descriptor = context.PropertyDescriptor as IndicatorParameterDescriptor;
            toSelect = Convert.ToString(value);
            // An empty value falls back to the descriptor's pending InputValue, which is cleared
            // so it preselects only once.
            if (string.IsNullOrEmpty(toSelect) && (descriptor != null) && (descriptor.InputValue != null))
            {
                toSelect = Convert.ToString(descriptor.InputValue);
                descriptor.InputValue = null;
            }
            if (this._getExcludedSymbols != null)
            {
                excluded = this._getExcludedSymbols(descriptor.Config, descriptor.Param);
            }
            symbol = this.GetChart(context).OpenSymbolSelection(IntPtr.Zero, toSelect, excluded as IEnumerable<string>);
            // An empty or non-string dialog result leaves the original value unchanged.
            if (!string.IsNullOrEmpty(symbol as string))
            {
                value = symbol as string;
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        private StockChartX GetChart(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                if (context.Instance != null)
                {
                    if (context.Instance is IndicatorConfig)
                    {
                        object source = (context.Instance as IndicatorConfig).Source;
                        if ((JalvaDor.Indicators.Indicator) source != null)
                        {
                            this._referencedChart = ((JalvaDor.Indicators.Indicator) source).ChartX;
                        }
                    }
                }
            }
            return this._referencedChart;
        }
    }
}
