/*
 * Edits a chart's formula settings through a working copy of its FormulaConfig, and writes that
 * copy back to the chart only when an edit is applied. InitEdit stores the chart and calls
 * BeginEdit. BeginEdit detaches the handlers, fills the controls from the copy, binds the
 * operation combo and the nominal-values checkbox to the chart, and then reattaches the handlers.
 * Most handlers run ComputeFormulaPreview, which calls UpdateValues to move control values into
 * _config and accumulate HasChanges, then shows either the formula text or a warning. ApplyEdit
 * pushes _config into Chart.FormulaConfig and clears HasChanges, and EndEdit calls it only when
 * something changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;


namespace JalvaDor
{
    public partial class FormulaConfigControl : UserControl, IChartEditableObject, System.ComponentModel.IEditableObject, IDisposable
    {
        /// <summary>
        /// Chart being edited; assign it through the Chart property so the DataContext follows it.
        /// </summary>
        private StockChartX _chart;
        /// <summary>
        /// Working copy built in BeginEdit; edits collect here until ApplyEdit copies them into
        /// Chart.FormulaConfig.
        /// </summary>
        private FormulaConfig _config;
        /// <summary>
        /// Second instrument picked in the selection dialog, held pending until UpdateValues copies
        /// it into _config.Symbol2.
        /// </summary>
        private String _symbol2;
        /// <summary>
        /// Decimal places of the main symbol; UpdateValues falls back to this whenever custom
        /// decimal places are not in effect.
        /// </summary>
        private int _defaultDecimalPlaces;
        private SolidColorBrush _errorBrush;
        /// <summary>
        /// Brush for normal formula text, as opposed to _errorBrush for warnings.
        /// </summary>
        private SolidColorBrush formulaMessage;
        /// <summary>
        /// Last warning message; ComputeFormulaPreview shows it while the config is invalid and
        /// clears it once the config is valid.
        /// </summary>
        private String formulaWarning;
        /// <summary>
        /// Set when any edit differs from the saved values; handlers only OR into it, and ApplyEdit
        /// resets it in its finally block.
        /// </summary>
        private Boolean HasChanges;
        /// <summary>
        /// Guard that stops the symbol dialog from opening again while it is already open.
        /// </summary>
        private Boolean isSecondSymbolSelection;




        /// <summary>
        /// Setting the chart also makes it the DataContext, so bindings declared in XAML resolve
        /// against the chart.
        /// </summary>
        public StockChartX Chart
        {
            get { return _chart; }
            private set
            {
                this._chart = value;
                this.DataContext = value;
            }
        }

        public FormulaConfigControl()
        {
            _symbol2 = String.Empty;
            _defaultDecimalPlaces = 2;
            _errorBrush = new SolidColorBrush(Color.FromRgb(255, 0, 0));
            formulaMessage = new SolidColorBrush(Color.FromRgb(0, 170, 255));
            formulaWarning = String.Empty;
            InitializeComponent();

            // One binding object is reused, so each of these controls is enabled exactly while
            // chkFormula is checked.
            Object enabledBindingBase = new System.Windows.Data.Binding("IsChecked") { ElementName = "chkFormula" };

            lblFactor1.SetBinding(UserControl.IsEnabledProperty, (System.Windows.Data.Binding)enabledBindingBase);
            txtFactor1.SetBinding(UserControl.IsEnabledProperty, (System.Windows.Data.Binding)enabledBindingBase);
            lblFactor1.SetBinding(UserControl.IsEnabledProperty, (System.Windows.Data.Binding)enabledBindingBase);
            lblSecondOperation.SetBinding(TextBlock.IsEnabledProperty, (System.Windows.Data.Binding)enabledBindingBase);
            cmbOperation.SetBinding(ComboBox.IsEnabledProperty, (System.Windows.Data.Binding)enabledBindingBase);

            // Factor 2 and the second instrument stay disabled until BeginEdit finds an operation
            // other than None.
            EnableControls(false);
            // The minute and tick options are hidden, but their Tag values still carry the
            // matching update option.
            this.rbtnMinute.Visibility = Visibility.Collapsed;
            this.rbtnMinute.Tag = FormulaDeflationUpdateOptions.Minute;
            this.rbtnTick.Visibility = Visibility.Collapsed;
            this.rbtnTick.Tag = FormulaDeflationUpdateOptions.Tick;
        }

        #region IChartEditableObject Members

        public void ApplyEdit()
        {
            if (Chart == null)
                return;
            try
            {
                // Kept so that a change flagged before UpdateValues runs still counts after
                // UpdateValues recomputes the flag.
                Boolean hasAdjustmentChanged = this.HasChanges;
                UpdateValues();
                this.HasChanges = this.HasChanges | hasAdjustmentChanged;

                bool showNominalValues;
                // An indeterminate (null) checkbox state is treated as unchecked, the same as in
                // the click handlers.
                bool? nullable = chkNominalValues.IsChecked;
                if (nullable == null)
                    showNominalValues = false;
                else
                    showNominalValues = nullable.GetValueOrDefault();

                if (Chart.ShowNominalValues != showNominalValues)
                {
                    Chart.ShowNominalValues = showNominalValues;
                }


                // An enabled formula whose parameters fail IsValid is switched off, the user is
                // told, and the checkbox is unchecked to match.
                if (_config.Enabled)
                {
                    _config.Enabled = _config.IsValid;
                    if (!_config.Enabled)
                    {
                        MessageBox.Show(CultureResource.FORMULA_ERROR_MSG_INVALID_PARAMETERS, 
                            CultureResource.FORMULA_INVALID_TITLE, 
                            MessageBoxButton.OK, 
                            MessageBoxImage.Information);
                        chkFormula.IsChecked = new Boolean?(false);
                    }
                }


                // The working copy is copied into the chart's own config, and the change flag
                // tells the chart whether anything differs.
                Chart.FormulaConfig.UpdateFrom(_config);
                Chart.FormulaConfigChanged = this.HasChanges;


                // Settlement flags are written only when their checkbox is visible;
                // ConfigureSettlement hides them when the chart cannot set them.
                if (this.applySettlementCheckBox.IsVisible)
                    Chart.IsApplySettlementChecked = this.applySettlementCheckBox.IsChecked.Value;


                if (this.showSettlementCheckBox.IsVisible)
                    Chart.IsVisibleSettlementChecked = this.showSettlementCheckBox.IsChecked.Value;

                
            }
            finally
            {
                // Runs even if applying throws, so the next edit session always starts with no
                // pending changes.
                this.HasChanges = false;
            }
        }

        public void HelpEdit()
        {
            if (Chart == null)
                return;

            Chart.OpenHelp("", 0);
        }

        /// <summary>
        /// Entry point for an edit session; with a null chart nothing is loaded.
        /// </summary>
        public void InitEdit(StockChartX chart)
        {
            Chart = chart;
            if (Chart == null)
                return;

            BeginEdit();
        }

        public void BeginEdit()
        {
            if (Chart == null)
                return;

            // Handlers are removed first so that filling the controls below does not raise change
            // handlers, which would flag changes or recompute the preview too early.
            RemoveEvents();

            this._defaultDecimalPlaces = Chart.GetDecimalPlaces(Chart.MainSymbol.Code);


            // The working config is built from the chart's config, so edits do not touch the chart
            // until ApplyEdit.
            _config = FormulaConfig.Create(Chart.FormulaConfig);
            _config.SetChart(Chart);

            _symbol2 = _config.Symbol2;
            chkFormula.IsChecked = new Boolean?(_config.Enabled);

            String factorFormat = String.Format("", _config.GetDecimalDigits(_config.Factor1));
            txtFactor1.Text = _config.Factor1.ToString(factorFormat);
            factorFormat = String.Format("", _config.GetDecimalDigits(_config.Factor2));
            txtFactor2.Text = _config.Factor2.ToString(factorFormat);

            lblSecondInstrument.Text = _config.Symbol2;
            chkEnableDecimals.IsChecked = new Boolean?(_config.DecimalPlacesUsed);

            txtDecimalPlaces.Text = _config.DecimalPlaces.ToString();
            chkUpdateIndicator.IsChecked = new Boolean?(_config.RecalculateIndicatorsOnFormulaUpdate);


            // Two-way binding makes the combo selection write straight into
            // Chart.FormulaOperation; OnOperationChanged and UpdateValues read the operation from
            // there.
            Binding formulaOperationBinding = new Binding();
            formulaOperationBinding.Path = new PropertyPath(StockChartX.FormulaOperationProperty);
            formulaOperationBinding.Source = Chart;
            formulaOperationBinding.Mode = BindingMode.TwoWay;




            cmbOperation.ItemsSource = Chart.FormulaOperationsSource;
            cmbOperation.SetBinding(Selector.SelectedItemProperty, formulaOperationBinding);

            // One-way binding only mirrors the chart into the checkbox; a click changes the chart
            // only when ApplyEdit runs.
            Binding nominalValuesBinding = new Binding();

            nominalValuesBinding.Path = new PropertyPath(StockChartX.ShowNominalValuesProperty);
            nominalValuesBinding.Source = Chart;
            nominalValuesBinding.Mode = BindingMode.OneWay;

            chkNominalValues.SetBinding(CheckBox.IsCheckedProperty, nominalValuesBinding);

            AddEvents();

            // The preview is computed without UpdateValues, so merely loading the controls never
            // marks the edit as changed.
            this.EnableControls(_config.Operation != FormulaOperations.None);
            ComputeFormulaPreview(false);

            ConfigureSettlement();

        }

        /// <summary>
        /// Nothing is rolled back because the chart is untouched until ApplyEdit; the next
        /// BeginEdit rebuilds _config from the chart.
        /// </summary>
        public void CancelEdit()
        {
        }

        /// <summary>
        /// Pulls in the latest control values and applies them only if something differs from the
        /// saved settings.
        /// </summary>
        public void EndEdit()
        {
            if (Chart == null)
                return;

            Boolean hadChanges = this.HasChanges;
            this.UpdateValues();
            this.HasChanges = this.HasChanges | hadChanges;
            if (this.HasChanges)
            {
                this.ApplyEdit();
            }
        }

        #endregion

        /// <summary>
        /// Detaches handlers and releases the working config; Chart is cleared through its setter,
        /// which also clears the DataContext.
        /// </summary>
        public void Dispose()
        {
            RemoveEvents();
            Chart = null;
            if (_config != null)
            {
                _config.Dispose();
            }
            _config = null;
        }

        /// <summary>
        /// Drops the chart and disposes the config, but leaves the handlers attached and the
        /// _config field set; the handlers return early while Chart is null.
        /// </summary>
        internal void ClearChartReference()
        {
            _chart = null;
            if (_config != null)
            {
                _config.Dispose();
            }
        }

        #region private


        /// <summary>
        /// Shows each settlement checkbox only when the chart allows setting it; a hidden box is
        /// reset to unchecked.
        /// </summary>
        private void ConfigureSettlement()
        {
            if (Chart == null)
                return;

            if (this.Chart.CanSetApplySettlement)
            {
                this.applySettlementCheckBox.IsChecked = this.Chart.IsApplySettlementChecked;
                this.applySettlementCheckBox.Visibility = System.Windows.Visibility.Visible;

            } 
            else
            {
                this.applySettlementCheckBox.IsChecked = false;
                this.applySettlementCheckBox.Visibility = System.Windows.Visibility.Collapsed;                    
            }

            if (this.Chart.CanSetVisibleSettlement)
            {
                this.showSettlementCheckBox.IsChecked = this.Chart.IsVisibleSettlementChecked;
                this.showSettlementCheckBox.Visibility = System.Windows.Visibility.Visible;
            } 
            else
            {
                this.showSettlementCheckBox.IsChecked = false;
                this.showSettlementCheckBox.Visibility = System.Windows.Visibility.Collapsed;

            }


            // The group box is hidden when it would be empty, that is, when both checkboxes are
            // collapsed.
            if (this.showSettlementCheckBox.Visibility == Visibility.Collapsed
                && this.applySettlementCheckBox.Visibility == Visibility.Collapsed)
            {
                this.settlementGroupBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.settlementGroupBox.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Both factor boxes share the same input filter, focus and change handlers, while the
        /// decimal-places box uses a digits-only filter.
        /// </summary>
        private void AddEvents()
        {
            this.txtFactor1.PreviewTextInput += new TextCompositionEventHandler(OnPreviewInputFactor);
            this.txtFactor1.GotFocus += new RoutedEventHandler(OnInputTextGotFocus);
        
            this.txtFactor1.LostFocus += new RoutedEventHandler(OnInputTextLostFocus);
            this.txtFactor1.TextChanged += new TextChangedEventHandler(OnInputTextChanged);


            this.txtFactor2.PreviewTextInput += new TextCompositionEventHandler(OnPreviewInputFactor);
            this.txtFactor2.GotFocus += new RoutedEventHandler(OnInputTextGotFocus);
            this.txtFactor2.LostFocus += new RoutedEventHandler(OnInputTextLostFocus);
            this.txtFactor2.TextChanged += new TextChangedEventHandler(OnInputTextChanged);

            this.txtDecimalPlaces.PreviewTextInput += new TextCompositionEventHandler(OnPreviewDecimalPlacesInput);
            this.txtDecimalPlaces.GotFocus += new RoutedEventHandler(OnInputTextGotFocus);
            
            this.txtDecimalPlaces.TextChanged += new TextChangedEventHandler(OnInputTextChanged);

            this.btnSelectInstrument.Click += new RoutedEventHandler(OnSecondInstrument_Click);
            this.cmbOperation.SelectionChanged += new SelectionChangedEventHandler(OnOperationChanged);

            this.chkFormula.Click += new RoutedEventHandler(OnEnableFormula_Click);
            this.chkEnableDecimals.Click += new RoutedEventHandler(OnEnableFormula_Click);

            this.chkNominalValues.Click += new RoutedEventHandler(OnEnableNominalValues_Click);
            this.chkUpdateIndicator.Click += new RoutedEventHandler(OnUpdateChart_Click);

            this.applySettlementCheckBox.Click +=new RoutedEventHandler(SettlementCheckBox_Click);
            this.showSettlementCheckBox.Click += new RoutedEventHandler(SettlementCheckBox_Click);
        }

        /// <summary>
        /// Only marks the edit and the chart as changed; the checkbox values themselves are read in
        /// ApplyEdit.
        /// </summary>
        private void SettlementCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (this.Chart == null)
                return;

            this.HasChanges = true;
            this.Chart.HasChanges = true;
        }

        /// <summary>
        /// Each new delegate matches the subscribed one because it wraps the same method on the
        /// same instance, so -= removes the earlier subscription.
        /// </summary>
        private void RemoveEvents()
        {
            this.txtFactor1.PreviewTextInput -= new TextCompositionEventHandler(OnPreviewInputFactor);
            this.txtFactor1.GotFocus -= new RoutedEventHandler(OnInputTextGotFocus);
            this.txtFactor1.TextChanged -= new TextChangedEventHandler(OnInputTextChanged);


            this.txtFactor2.PreviewTextInput -= new TextCompositionEventHandler(OnPreviewInputFactor);
            this.txtFactor2.GotFocus -= new RoutedEventHandler(OnInputTextGotFocus);
            this.txtFactor2.TextChanged -= new TextChangedEventHandler(OnInputTextChanged);


            this.txtDecimalPlaces.PreviewTextInput -= new TextCompositionEventHandler(OnPreviewDecimalPlacesInput);
            this.txtDecimalPlaces.GotFocus -= new RoutedEventHandler(OnInputTextGotFocus);
            
            this.txtDecimalPlaces.TextChanged -= new TextChangedEventHandler(OnInputTextChanged);

            this.btnSelectInstrument.Click -= new RoutedEventHandler(OnSecondInstrument_Click);
            this.cmbOperation.SelectionChanged -= new SelectionChangedEventHandler(OnOperationChanged);
            this.chkFormula.Click -= new RoutedEventHandler(OnEnableFormula_Click);
            this.chkEnableDecimals.Click -= new RoutedEventHandler(OnEnableFormula_Click);

            this.chkNominalValues.Click -= new RoutedEventHandler(OnEnableNominalValues_Click);
            this.chkUpdateIndicator.Click -= new RoutedEventHandler(OnUpdateChart_Click);
        }


        void OnDeflationUpdateChecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Writes the recalculate-indicators setting into _config at once, and flags a change only
        /// when it differs from the stored value.
        /// </summary>
        void OnUpdateChart_Click(object sender, RoutedEventArgs e)
        {
            if (Chart == null)
                return;

            bool? nullable = this.chkUpdateIndicator.IsChecked;

            bool newSetting;

            if (nullable == null)
                newSetting = false;
            else
                newSetting = nullable.GetValueOrDefault();

            this.HasChanges = this.HasChanges | !(newSetting == _config.RecalculateIndicatorsOnFormulaUpdate);

            // The chart's flag only ever gains true from here and is never cleared by this
            // handler.
            this.Chart.HasChanges |= this.HasChanges;
            _config.RecalculateIndicatorsOnFormulaUpdate = newSetting;

        }


        /// <summary>
        /// Covers only the second-operand controls; factor 1 and the operation combo follow
        /// chkFormula through the binding set in the constructor.
        /// </summary>
        private void EnableControls(Boolean enable)
        {

            lblFactor2.IsEnabled = enable;
            txtFactor2.IsEnabled = enable;


            lblSecondInstrumentText.IsEnabled = enable;
            lblSecondInstrument.IsEnabled = enable;
        }


        /// <summary>
        /// Only flags a change when the checkbox differs from the chart; ApplyEdit sets
        /// Chart.ShowNominalValues.
        /// </summary>
        private void OnEnableNominalValues_Click(object sender, RoutedEventArgs e)
        {
            if (Chart == null)
                return;

            bool showNominalValues;

            bool? nullable = chkNominalValues.IsChecked;

            if (nullable == null)
                showNominalValues = false;
            else
                showNominalValues = nullable.GetValueOrDefault();

            this.HasChanges = this.HasChanges | !(showNominalValues == this.Chart.ShowNominalValues);


            this.Chart.HasChanges |= this.HasChanges;

        }

        /// <summary>
        /// Shared by the formula and decimal-places checkboxes; it compares against the chart's
        /// saved config, then refreshes the preview with UpdateValues.
        /// </summary>
        private void OnEnableFormula_Click(object sender, RoutedEventArgs e)
        {

            if (Chart == null)
                return;
            
            bool enabledChanged;
            bool formulaEnabled;
            bool? nullable = this.chkFormula.IsChecked;
            if (nullable == null)
                formulaEnabled = false;
            else
                formulaEnabled = nullable.GetValueOrDefault();

            enabledChanged = !(formulaEnabled == this.Chart.FormulaConfig.Enabled);
            this.HasChanges = this.HasChanges | enabledChanged;
            this.Chart.HasChanges |= this.HasChanges;
            this.ComputeFormulaPreview(true);
        }



        /// <summary>
        /// Selects the whole text on focus so that typing replaces the old value.
        /// </summary>
        private void OnInputTextGotFocus(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;

            TextBox textBox = sender as TextBox;

            if (textBox == null) return;

            textBox.SelectAll();

        }

        /// <summary>
        /// Checks the factor last parsed into _config by UpdateValues, not the raw text, so text
        /// that would not parse is judged by its previous value.
        /// </summary>
        private void OnInputTextLostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;

            TextBox textBox = sender as TextBox;

            if (textBox == null)
                return;

            if (textBox == txtFactor1)
            {
                if (FormulaFactory.IsFactorValid(_config.Factor1, 5))
                {
                    return;
                }
            }
            else if (textBox == txtFactor2)
            {
                if (FormulaFactory.IsFactorValid(_config.Factor2, 5))
                {
                    return;
                }
            }
            else
            {
                return;
            }

            // The warning is stored as well as shown, so a later invalid preview shows the same
            // message again.
            this.formulaWarning = CultureResource.FORMULA_ERROR_MSG_INVALID_FACTOR;
            this.WriteErrorText(this.formulaWarning);

        }

        private void WriteErrorText(string msg)
        {
            this.lblFormula.Foreground = _errorBrush;
            this.lblFormula.Text = msg;
        }

        private void WriteFormula(string formula)
        {
            this.lblFormula.Foreground = this.formulaMessage;
            this.lblFormula.Text = formula;
        }

        private void OnSecondInstrument_Click(object sender, RoutedEventArgs e)
        {
            OpenSymbolSelectionDialog();
        }

        /// <summary>
        /// Because of the two-way binding, Chart.FormulaOperation already holds the new selection
        /// when this runs.
        /// </summary>
        private void OnOperationChanged(object sender, SelectionChangedEventArgs e)
        {
            Boolean isOperationActive;
            if (_config == null || Chart == null)
                return;
            isOperationActive = Chart.FormulaOperation != FormulaOperations.None;

            this.HasChanges = this.HasChanges | !(_config.Operation == Chart.FormulaOperation);

            _config.Operation = Chart.FormulaOperation;

            EnableControls(isOperationActive);
            ComputeFormulaPreview();

            // Choosing an active operation with no second symbol yet opens the dialog right away.
            if (isOperationActive && String.IsNullOrEmpty(_config.Symbol2))
            {
                OpenSymbolSelectionDialog();
            }
        }

        private void OnInputTextChanged(object sender, TextChangedEventArgs e)
        {
            if (Chart == null)
                return;

            this.ComputeFormulaPreview();
        }

        /// <summary>
        /// Copies each control into _config and ORs every difference from the stored value into a
        /// flag that starts from the current HasChanges.
        /// </summary>
        private void UpdateValues()
        {
            if (Chart == null)
                return;

            Boolean hasAdjustmentChanged = this.HasChanges;

            double value;

            // Text that fails to parse in the current culture, for example "abc", leaves the
            // stored factor unchanged and flags nothing.
            if (Double.TryParse(txtFactor1.Text, out value))
            {
                hasAdjustmentChanged |= !(_config.Factor1 == value);
                _config.Factor1 = value;
            }

            if (Double.TryParse(txtFactor2.Text, out value))
            {
                hasAdjustmentChanged |= !(_config.Factor2 == value);
                _config.Factor2 = value;
            }

            bool checkValue;

            bool? nullable = this.chkFormula.IsChecked;
            if (nullable == null)
                checkValue = false;
            else
                checkValue = nullable.GetValueOrDefault();
            
            //check if the formula enabled flag has changed from saved value in _config
            hasAdjustmentChanged |= !(_config.Enabled == checkValue);
            _config.Enabled = checkValue;

            //check if formula operation has changed from saved value in _config
            hasAdjustmentChanged |= !(_config.Operation == this.Chart.FormulaOperation);
            _config.Operation = this.Chart.FormulaOperation;

            //check if secondary symbol has changed from saved value in _config
            hasAdjustmentChanged |= (_config.Symbol2 != this._symbol2);
            _config.Symbol2 = _symbol2;


            bool decimalPlacesUsed;

            bool? nullable1 = this.chkEnableDecimals.IsChecked;
            if (nullable1 == null)
                decimalPlacesUsed = false;
            else
                decimalPlacesUsed = nullable1.GetValueOrDefault();

            //check if the Decimal Places enable selection has changed from saved value in _config
            hasAdjustmentChanged |= !(_config.DecimalPlacesUsed == decimalPlacesUsed);
            _config.DecimalPlacesUsed = decimalPlacesUsed;

            // Custom decimal places apply only when they are used, the formula is enabled and
            // ApplyFormula holds; otherwise the value resets to the main symbol's digits, for
            // example 2, and this reset is not flagged as a change.
            if (_config.DecimalPlacesUsed && _config.Enabled && _config.ApplyFormula)
            {
                int decimalPlaces;
                
                if (Int32.TryParse(txtDecimalPlaces.Text, out decimalPlaces))
                {
                    //check if the Decimal Places value has changed from saved value in _config
                    hasAdjustmentChanged |= !(_config.DecimalPlaces == decimalPlaces);
                    _config.DecimalPlaces = decimalPlaces;
                }
            }
            else
            {
                _config.DecimalPlaces = _defaultDecimalPlaces;
            }
            // A plain assignment is enough here because the flag began as HasChanges and only
            // gained true.
            this.HasChanges = hasAdjustmentChanged;
        }


        /// <summary>
        /// Opens only when there is a chart, no dialog is already open and the formula checkbox is
        /// checked.
        /// </summary>
        private void OpenSymbolSelectionDialog()
        {
            if (Chart == null)
            {
                return;
            }

            if (this.isSecondSymbolSelection)
            {
                return;
            }

            bool? isFormulaEnabled = this.chkFormula.IsChecked;
            if(!isFormulaEnabled.GetValueOrDefault(false))
            {
                return;
            }

            this.isSecondSymbolSelection = true;

            // The current label text and the main symbol's code are passed to the dialog; a result
            // that is not a string becomes null and is treated as no selection.
            String selectedSymbol = this.Chart.OpenSymbolSelection(IntPtr.Zero, lblSecondInstrument.Text, new String[] { this.Chart.MainSymbol.Code }) as String;

            if (!String.IsNullOrEmpty(selectedSymbol))
            {
                // The choice is compared with the saved symbol in _config, not with the pending
                // _symbol2.
                HasChanges = this.HasChanges | (selectedSymbol != _config.Symbol2);


                _symbol2 = selectedSymbol;
                lblSecondInstrument.Text = selectedSymbol;
            }
            else
            {
                // An empty or cancelled selection shows the invalid-symbol warning and keeps the
                // previous pending symbol.
                this.formulaWarning = CultureResource.FORMULA_ERROR_MSG_INVALID_SYMBOL;
                this.WriteErrorText(this.formulaWarning);
            }

            // The guard is cleared before the preview runs; the preview then copies _symbol2 into
            // _config through UpdateValues.
            this.isSecondSymbolSelection = false;
            this.ComputeFormulaPreview(true);
        }

        /// <summary>
        /// Each piece of typed text must match the signed-decimal character pattern, or it is
        /// marked handled and never reaches the box.
        /// </summary>
        private void OnPreviewInputFactor(object sender, TextCompositionEventArgs e)
        {
            if (!Regex.IsMatch(e.Text, Utils.MatchDecimalSignedNumberChars))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter for the decimal-places box, using the pattern for number characters only.
        /// </summary>
        private void OnPreviewDecimalPlacesInput(object sender, TextCompositionEventArgs e)
        {
            if (!Regex.IsMatch(e.Text, Utils.MatchNumberChars))
            {
                e.Handled = true;
            }
        } 


        /// <summary>
        /// When the config is valid, the warning is cleared, pending changes reach the chart and
        /// the formula text is shown; otherwise the last stored warning is shown.
        /// </summary>
        private void ComputeFormulaPreview(Boolean updateValues = true)
        {
            if ( Chart == null )
            {
                return;
            }

            if(updateValues)
            { 
                this.UpdateValues();
            }

            if(this._config.IsValid)
            {
                this.formulaWarning = string.Empty;
                this.Chart.HasChanges |= this.HasChanges;
                this.WriteFormula(this._config.ToString());
                return;
            }

            this.WriteErrorText(this.formulaWarning);


        }
        #endregion
    }
}
