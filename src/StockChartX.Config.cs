using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;

namespace JalvaDor
{
    /// <summary>
    /// What the chart's configuration dialog (<see cref="InstrumentConfigForm"/>: options, formula,
    /// drawings) edits: its pages mark <see cref="HasChanges"/>, and its OK or Apply end the edit
    /// (<see cref="EndEdit"/>).
    /// </summary>
    public partial class StockChartX
    {
        public static readonly DependencyProperty HasChangesProperty =
            DependencyProperty.Register("HasChanges", typeof(bool), typeof(StockChartX), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The formula's operation as the formula page edits it.
        /// </summary>
        public static readonly DependencyProperty FormulaOperationProperty =
            DependencyProperty.Register("FormulaOperation", typeof(FormulaOperations), typeof(StockChartX), new FrameworkPropertyMetadata(FormulaOperations.None));

        public static readonly DependencyProperty ShowNominalValuesProperty =
            DependencyProperty.Register("ShowNominalValues", typeof(bool), typeof(StockChartX),
                new FrameworkPropertyMetadata(false, (d, e) => ((StockChartX)d)._showNominalValues = (bool)e.NewValue));

        private bool _showNominalValues;
        private bool _ignoreTradePeriods;

        /// <summary>
        /// Whether the configuration dialog's pages hold changes not yet applied.
        /// </summary>
        public bool HasChanges
        {
            get { return (bool)GetValue(HasChangesProperty); }
            set { SetValue(HasChangesProperty, value); }
        }

        /// <summary>
        /// Whether the user may open the chart's configuration.
        /// </summary>
        public bool CanChangeConfig { get; set; } = true;

        /// <summary>
        /// The dialog's title: the symbol and the period.
        /// </summary>
        public string FullConfigName
        {
            get { return string.Format("{0} - {1}", SymbolDescription ?? MainSymbol.Code, GetPeriodDescription(null)); }
        }

        public IEnumerable<ChartPanel> PanelsCollection
        {
            get { return _panelsContainer.Panels; }
        }

        /// <summary>
        /// The bars are asked for with their nominal values, not adjusted ones.
        /// </summary>
        public bool ShowNominalValues
        {
            get { return _showNominalValues; }
            set { SetValue(ShowNominalValuesProperty, value); }
        }

        public FormulaOperations FormulaOperation
        {
            get { return (FormulaOperations)GetValue(FormulaOperationProperty); }
            set { SetValue(FormulaOperationProperty, value); }
        }

        public IEnumerable<FormulaOperations> FormulaOperationsSource
        {
            get { return Enum.GetValues(typeof(FormulaOperations)).Cast<FormulaOperations>(); }
        }

        /// <summary>
        /// Set when the formula page applied other settings (formula, nominal values): the formula's
        /// symbol follows them, the labels show them and the main symbol's bars are asked for again.
        /// </summary>
        public bool FormulaConfigChanged
        {
            get { return (bool)GetValue(FormulaConfigChangedProperty); }
            set
            {
                SetValue(FormulaConfigChangedProperty, value);
                if (value)
                {
                    OnPropertyChanged(FormulaConfigChangedProperty.Name);
                    UpdateToolbarSymbolDescription();
                    ReloadMainSymbol();
                }
            }
        }

        /// <summary>
        /// The main symbol gives settlements (its bar has one), which the chart may apply
        /// (<see cref="IsApplySettlementChecked"/>) and show.
        /// </summary>
        public bool CanSetApplySettlement
        {
            get { return MainSymbol.CurrentBar != null && MainSymbol.CurrentBar.Settlement > 0; }
        }

        public bool CanSetVisibleSettlement
        {
            get { return CanSetApplySettlement; }
        }

        public bool IsVisibleSettlementChecked { get; set; }

        /// <summary>
        /// Shows the records of every trade period, whichever are checked.
        /// </summary>
        public bool IgnoreTradePeriods
        {
            get { return _ignoreTradePeriods; }
            set
            {
                _ignoreTradePeriods = value;
                SetTradePeriodIDs();
            }
        }

        /// <summary>
        /// The shared configuration window, made once: it runs modeless beside the chart's WPF
        /// windows, which pass it its keyboard messages from then on.
        /// </summary>
        public void InitializeInstrumentConfig(InstrumentConfigForm form)
        {
            WindowsFormsHost.EnableWindowsFormsInterop();
        }

        /// <summary>
        /// The window the chart is in, as the owner of its Windows Forms dialogs.
        /// </summary>
        public System.Windows.Forms.IWin32Window GetAppWindowHandle()
        {
            var window = Window.GetWindow(this);
            return WindowWrapper.FromHandle(window == null ? IntPtr.Zero : new WindowInteropHelper(window).Handle);
        }

        /// <summary>
        /// The configuration dialog opens: the pages start from the chart's values.
        /// </summary>
        public void BeginEdit()
        {
            FormulaOperation = FormulaConfig.Operation;
            TradePeriodsConfig.BeginEdit();
        }

        /// <summary>
        /// The pages applied their values: the trade periods take theirs and the chart repaints.
        /// </summary>
        public void EndEdit()
        {
            TradePeriodsConfig.EndEdit();
            Update(true);
        }

        public void CancelEdit()
        {
            TradePeriodsConfig.CancelEdit();
            FormulaOperation = FormulaConfig.Operation;
        }

        /// <summary>
        /// Records what the user did (the tool, the action and what it changed) in the log.
        /// </summary>
        public void AddUserAction(string tool, string action, string label)
        {
            Logger.Info(tool, string.Concat(action, ": ", label));
        }
    }
}
