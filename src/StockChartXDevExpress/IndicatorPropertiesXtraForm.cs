/*
 * Builds a dialog for editing an indicator's parameters. The constructor first lays out the fixed
 * frame. FillControls then adds one combo box or spin editor per parameter, tagging each with the
 * parameter's index. Last, thickness, color and a read-only description box are added at the
 * bottom. All parameter editors live in layoutControlGroup, the layout's root, so GetComboValues,
 * GetTextValue and GetIndicatorType find them again by that tag. Each user edit to a tagged editor
 * reruns the indicator's calculation with this form as argument, while the checkingControls flag
 * mutes that during filling.
 */
namespace StockChartXDevExpress {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraLayout;
    using JalvaDor;
    using JalvaDor.Indicators;
    using System.Windows.Media;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// OK and Cancel close the form with matching DialogResult values; the public getters read the
    /// chosen values back by parameter index.
    /// </summary>
    public class IndicatorPropertiesXtraForm : XtraForm {
        /// <summary>
        /// Order matters: InitializeComponent creates layoutControl1 and layoutControlGroup, which
        /// both fill steps add to. The thickness, color and memo controls come last, so they sit
        /// below the parameters and take the next tab indices.
        /// </summary>
        public IndicatorPropertiesXtraForm(ChartPanel chartPanel, Indicator indicator) {
            this.chartPanel = chartPanel;
            this.indicator = indicator;
            this.InitializeComponent();
            this.FillControls();
            this.CreateMemoSpinColorControls();
        }

        public Indicator Indicator {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
            get {
                return this.indicator;
            }
        }

        /// <summary>
        /// Flag held for callers; nothing in this class reads it.
        /// </summary>
        public bool CanClose {
            get {
                return this.canClose;
            }
            set {
                this.canClose = value;
            }
        }

        /// <summary>
        /// Before the thickness editor exists this reports 1 and ignores sets. Afterwards it
        /// converts the editor's value, which starts at 1 and is limited to the range 1 to 10.
        /// </summary>
        public double Tickness {
            get {
                if (this.spinEditTickness != null) {
                    return Convert.ToDouble(this.spinEditTickness.EditValue);
                }
                return 1;
            }
            set {
                if (this.spinEditTickness != null) {
                    this.spinEditTickness.EditValue = value;
                }
            }
        }

        /// <summary>
        /// Bridges the WinForms color picker and a WPF color by copying the A, R, G and B channels
        /// one by one; with no picker it reports opaque black and ignores sets.
        /// </summary>
        public System.Windows.Media.Color Color {
            get {
                if (this.colorEditColor != null) {
                    return System.Windows.Media.Color.FromArgb(this.colorEditColor.Color.A, this.colorEditColor.Color.R, this.colorEditColor.Color.G, this.colorEditColor.Color.B);
                }
                else {
                    System.Drawing.Color defaultColor = System.Drawing.Color.Black;
                    return System.Windows.Media.Color.FromArgb(defaultColor.A, defaultColor.R, defaultColor.G, defaultColor.B);                    
                }
            }
            set {
                if (this.colorEditColor != null) {
                    System.Drawing.Color mediaColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
                    this.colorEditColor.EditValue = mediaColor;
                }
            }
        }

        /// <summary>
        /// Reads the caption selected in the combo tagged with index and maps it back through
        /// Indicator.MATypes, the same table EnumMATypes used to fill that list.
        /// </summary>
        public IndicatorType GetIndicatorType(int index) {
            string caption = (string)this.GetComboValues(index);
            return Indicator.MATypes[caption];
        }

        /// <summary>
        /// Linear scan of the root group where only combo boxes carrying an int Tag can match. The
        /// thickness, color and memo controls get no Tag, so they are never returned. Null means no
        /// combo was built for that index.
        /// </summary>
        public object GetComboValues(int index) {
            foreach (LayoutControlItem item in this.layoutControlGroup.Items) {
                ComboBoxEdit editor = item.Control as ComboBoxEdit;
                if (editor == null) {
                    continue;
                }
                if (editor.Tag != null && (int)editor.Tag == index) {
                    return editor.EditValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan for spin editors; the boxed value's type comes from the editor, so callers
        /// convert it, and null means no spin editor has that tag.
        /// </summary>
        public object GetTextValue(int index) {
            foreach (LayoutControlItem item in this.layoutControlGroup.Items) {
                SpinEdit editor = item.Control as SpinEdit;
                if (editor == null) {
                    continue;
                }
                if (editor.Tag != null && (int)editor.Tag == index) {
                    return editor.EditValue;
                }
            }
            return null;
        }

        private Indicator indicator;
        private ChartPanel chartPanel;
        /// <summary>
        /// Next TabIndex to hand out; each created editor takes it and increments it, so tab order
        /// follows creation order.
        /// </summary>
        private int currentTabIndex;
        DevExpress.XtraEditors.MemoEdit memoEdit;
        DevExpress.XtraEditors.SpinEdit spinEditTickness;
        DevExpress.XtraEditors.ColorPickEdit colorEditColor;
        /// <summary>
        /// True while FillControls sets initial values, so ControlEditorChanged skips recalculating
        /// on those programmatic changes.
        /// </summary>
        bool checkingControls;
        bool canClose;

        /// <summary>
        /// Walks the indicator's parameters in order and builds one editor per parameter, using the
        /// loop index as the tag every lookup relies on. Parameter types not listed in the switch
        /// get no editor. The finally block clears checkingControls even if building an editor
        /// throws, so later user edits are not left muted.
        /// </summary>
        void FillControls() {
            this.checkingControls = true;
            try {
                for (int i = 0; i < this.Indicator.IndicatorParams.Count; i++) {
                    ParameterType parameterType = this.Indicator.IndicatorParams[i].ParameterType;
                    ComboBoxEdit comboBox;
                    switch (parameterType) {
                        case ParameterType.ptSymbol:
                            comboBox = this.CreateComboBoxEdit(i, this.indicator.IndicatorParams[i].Name);
                            this.FillComboBoxWithSeries(comboBox);
                            // Selects the stored value if it equals one of the uppercased names;
                            // otherwise the first entry chosen by FillComboBoxWithSeries stays
                            // selected.
                            SetComboBoxSel(comboBox, this.ParamStr(i));
                            break;
                        case ParameterType.ptSource:
                        case ParameterType.ptSource1:
                        case ParameterType.ptSource2:
                        case ParameterType.ptSource3:
                        case ParameterType.ptVolume:
                            comboBox = this.CreateComboBoxEdit(i, this.indicator.IndicatorParams[i].Name);
                            // OHLC-field sources list the fields the parameter allows; any other
                            // source lists series and indicators from all panels.
                            if (this.indicator.IndicatorParams[i].ValueType == typeof(SeriesTypeOHLC)) {
                                this.FillComboBoxWithFields(comboBox, this.indicator.IndicatorParams[i]);
                            } else {
                                this.FillComboBoxWithIndicators(comboBox);
                            }
                            SetComboBoxSel(comboBox, this.ParamStr(i));
                            break;
                        case ParameterType.ptPointsOrPercent:
                            comboBox = this.CreateComboBoxEdit(i, this.indicator.IndicatorParams[i].Name);
                            comboBox.Properties.Items.Clear();
                            comboBox.Properties.Items.Add(Bars.PointsValue);
                            comboBox.Properties.Items.Add(Bars.PercentValue);
                            comboBox.SelectedIndex = 0;
                            // A stored 1 selects points and any other value selects percent; for
                            // example a stored 2 shows the percent item.
                            SetComboBoxSel(comboBox, (this.ParamInt(i) == 1) ? Bars.PointsValue : Bars.PercentValue);
                            break;
                        case ParameterType.ptMAType:
                        case ParameterType.ptPctDMAType:
                            comboBox = this.CreateComboBoxEdit(i, this.indicator.IndicatorParams[i].Name);
                            this.EnumMATypes(comboBox);
                            // The parameter's default is selected first, so if SetComboBoxSel
                            // cannot find the stored type's caption the default remains.
                            this.SetMAComboSel(comboBox, (IndicatorType)this.indicator.IndicatorParams[i].DefaultValue);
                            SetComboBoxSel(comboBox, this.MATypeToStr((IndicatorType)this.ParamInt(i)));
                            break;
                        case ParameterType.ptPeriods:
                        case ParameterType.ptPeriods1:
                        case ParameterType.ptPeriods2:
                        case ParameterType.ptPeriods3:
                        case ParameterType.ptCycle1:
                        case ParameterType.ptCycle2:
                        case ParameterType.ptCycle3:
                        case ParameterType.ptShortTerm:
                        case ParameterType.ptLongTerm:
                        case ParameterType.ptRateOfChange:
                        case ParameterType.ptPctKPeriods:
                        case ParameterType.ptPctKSlowing:
                        case ParameterType.ptPctDSmooth:
                        case ParameterType.ptPctKSmooth:
                        case ParameterType.ptPctDDblSmooth:
                        case ParameterType.ptPctDPeriods:
                        case ParameterType.ptPctKDblSmooth:
                        case ParameterType.ptShortCycle:
                        case ParameterType.ptLongCycle:
                        case ParameterType.ptStandardDeviations:
                        case ParameterType.ptSignalPeriods:
                        case ParameterType.ptLevels:
                        case ParameterType.ptBarHistory:
                            // A stored 0 is treated as unset and the default is shown instead; for
                            // example stored 0 with default 14 shows 14, while stored 20 shows 20.
                            CreateSpinEdit(i, this.indicator.IndicatorParams[i].Name, true).Text = (this.ParamInt(i) == 0) ? Convert.ToString(this.indicator.IndicatorParams[i].DefaultValue) : this.ParamInt(i).ToString();
                            break;
                        case ParameterType.ptR2Scale:
                        case ParameterType.ptMinAF:
                        case ParameterType.ptMaxAF:
                        case ParameterType.ptShift:
                        case ParameterType.ptFactor:
                        case ParameterType.ptLimitMoveValue:
                        case ParameterType.ptMinTickVal:
                            // Same rule for fractional values: a stored 0.0 shows the default,
                            // otherwise ParamDbl's string.
                            CreateSpinEdit(i, this.indicator.IndicatorParams[i].Name, false).Text = (this.ParamDbl(i) == 0) ? Convert.ToString(this.indicator.IndicatorParams[i].DefaultValue) : this.ParamDbl(i).ToString();
                            break;
                    }
                }
            } finally {
                this.checkingControls = false;
            }
        }

        /// <summary>
        /// Appends thickness, color and description at the bottom of the root group. None of them
        /// gets a Tag, so the lookup methods skip them, and focusing the thickness editor leaves
        /// the memo text unchanged. Neither thickness nor color is wired to EditValueChanged, so
        /// changing them does not rerun the calculation.
        /// </summary>
        void CreateMemoSpinColorControls() {
            this.memoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.colorEditColor = new DevExpress.XtraEditors.ColorPickEdit();
            this.spinEditTickness = new DevExpress.XtraEditors.SpinEdit();

            this.memoEdit.Name = "memoEdit1";
            this.memoEdit.StyleController = this.layoutControl1;
            this.memoEdit.TabIndex = this.currentTabIndex;
            this.memoEdit.Properties.ReadOnly = true;
            this.currentTabIndex++;
            this.colorEditColor.EditValue = System.Drawing.Color.Black;
            this.colorEditColor.Name = "colorEdit1";
            this.colorEditColor.StyleController = this.layoutControl1;
            this.colorEditColor.TabIndex = this.currentTabIndex;
            this.currentTabIndex++;
            this.spinEditTickness.EditValue = 1d;
            this.spinEditTickness.Properties.EditFormat.FormatString = "D";
            this.spinEditTickness.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // decimal(5, 0, 0, false, 1) is 5 scaled by one decimal place, giving a step of 0.5.
            this.spinEditTickness.Properties.Increment = new decimal(5, 0, 0, false, 1);
            this.spinEditTickness.StyleController = this.layoutControl1;
            this.spinEditTickness.TabIndex = this.currentTabIndex;
            this.currentTabIndex++;
            this.spinEditTickness.Properties.MinValue = 1;
            this.spinEditTickness.Properties.MaxValue = 10;
            this.spinEditTickness.GotFocus += new EventHandler(ControlFocused);
            this.layoutControlGroup.AddItem(Bars.LinePensTickness, this.spinEditTickness, null, DevExpress.XtraLayout.Utils.InsertType.Bottom);
            this.layoutControlGroup.AddItem(Bars.Color, this.colorEditColor, null, DevExpress.XtraLayout.Utils.InsertType.Bottom);
            this.layoutControlGroup.AddItem(Bars.ParameterDescription, this.memoEdit, null, DevExpress.XtraLayout.Utils.InsertType.Bottom);
        }

        /// <summary>
        /// Returns an existing spin editor whose layout item carries the same tag, otherwise builds
        /// one. Integer editors start at boxed int 0 with step 1 and the "D" format; the others
        /// start at decimal 0 with step 0.1.
        /// </summary>
        SpinEdit CreateSpinEdit(int paramIndex, string paramName, bool isInteger) {
            LayoutControlItem item = null;
            SpinEdit edit = null;
            foreach (LayoutControlItem litem in this.layoutControlGroup.Items) {
                item = litem;
                SpinEdit se = item.Control as SpinEdit;
                if (se == null) {
                    continue;
                }
                edit = se;
                if (item.Tag != null && (int)item.Tag == paramIndex) {
                    return edit;
                }
            }
            SpinEdit newSpinEdit = new SpinEdit();
            if (isInteger) {
                newSpinEdit.EditValue = 0;
                newSpinEdit.Properties.EditFormat.FormatString = "D";
                newSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                newSpinEdit.Properties.Increment = 1;
            } else {
                newSpinEdit.EditValue = 0m;
                newSpinEdit.Properties.Increment = 0.1m;
            }
            newSpinEdit.Name = "spinEdit" + paramIndex.ToString();
            newSpinEdit.StyleController = this.layoutControl1;
            newSpinEdit.TabIndex = this.currentTabIndex;
            this.currentTabIndex++;
            // The editor's Tag is the parameter index read by ControlFocused and by the lookup
            // scans.
            newSpinEdit.Tag = paramIndex;
            newSpinEdit.GotFocus += new EventHandler(ControlFocused);
            newSpinEdit.EditValueChanged += new EventHandler(ControlEditorChanged);
            // Root is layoutControlGroup, assigned in InitializeComponent, so the new item appears
            // in layoutControlGroup.Items for the lookup scans.
            LayoutControlItem paramItem = this.layoutControl1.Root.AddItem();
            paramItem.Text = paramName;
            paramItem.Name = paramName + paramIndex.ToString();
            paramItem.Control = newSpinEdit;
            return newSpinEdit;
        }

        /// <summary>
        /// Runs on each user change to a tagged editor. It clears old errors, enables OK, and asks
        /// the indicator to recalculate with this form. Any exception's message is attached to the
        /// edited control and OK stays disabled until a later edit recalculates without error.
        /// </summary>
        void ControlEditorChanged(object sender, System.EventArgs e) {
            if (this.checkingControls) {
                return;
            }
            this.dxErrorProvider.ClearErrors();
            this.buttonOk.Enabled = true;
            try {
                indicator.CalculateIndicator(this);
            }
            catch (System.Exception ex) {
                this.dxErrorProvider.SetError((System.Windows.Forms.Control)sender, ex.Message);
                this.buttonOk.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the description of the focused parameter, using the control's Tag as its index;
        /// untagged controls leave the current text in place.
        /// </summary>
        void ControlFocused(object sender, System.EventArgs e) {
            System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;
            if (control.Tag != null) {
                this.memoEdit.Text = this.GetParamDescription((int)control.Tag);
            }
        }

        /// <summary>
        /// Counterpart of CreateSpinEdit for combo boxes; the text editor is disabled so the user
        /// can only pick listed items.
        /// </summary>
        ComboBoxEdit CreateComboBoxEdit(int paramIndex, string paramName) {
            LayoutControlItem item = null;
            ComboBoxEdit edit = null;
            foreach (LayoutControlItem litem in this.layoutControlGroup.Items) {
                item = litem;
                ComboBoxEdit se = item.Control as ComboBoxEdit;
                if (se == null) {
                    continue;
                }
                edit = se;
                if (item.Tag != null && (int)item.Tag == paramIndex) {
                    return edit;
                }
            }
            ComboBoxEdit newComboBoxEdit = new ComboBoxEdit();
            newComboBoxEdit.Name = "comboBoxEdit" + paramIndex.ToString();
            newComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            newComboBoxEdit.StyleController = this.layoutControl1;
            newComboBoxEdit.TabIndex = this.currentTabIndex;
            this.currentTabIndex++;
            newComboBoxEdit.Tag = paramIndex;
            newComboBoxEdit.GotFocus += new EventHandler(ControlFocused);
            LayoutControlItem paramItem = this.layoutControl1.Root.AddItem();
            paramItem.Text = paramName;
            paramItem.Name = paramName + paramIndex.ToString();
            paramItem.Control = newComboBoxEdit;
            newComboBoxEdit.EditValueChanged += new EventHandler(ControlEditorChanged);
            return newComboBoxEdit;
        }

        /// <summary>
        /// Collects series names from every chart panel, uppercased, adding each name once.
        /// </summary>
        void FillComboBoxWithSeries(ComboBoxEdit comboBox) {
            comboBox.Properties.Items.Clear();
            Dictionary<string, bool> added = new Dictionary<string, bool>();

            List<ChartPanel> allPanels = chartPanel.Chart.GetAllChartPanels();

            // The Where filter runs lazily as items are yielded, so names recorded in added during
            // earlier iterations are skipped on later panels. For example, a series named x.close
            // in two panels adds a single entry X.CLOSE.
            foreach (var series in allPanels.SelectMany(p => p.SeriesCollection.Where(s => !added.ContainsKey(s.Name)))) {
                comboBox.Properties.Items.Add(series.Name.ToUpper());
                added[series.Name] = true;
            }
            // select only if we have items
            if (comboBox.Properties.Items.Count > 0) {
                comboBox.SelectedIndex = 0; // not automatic
            }
        }

        /// <summary>
        /// Candidate sources for an indicator parameter: each series of the panel except the
        /// indicator itself, compared by FullName, and except series whose TimeStampsNotNullOnly is
        /// empty.
        /// </summary>
        IEnumerable<Series> GetSeries(ChartPanel c) {
            return c.AllSeriesCollection.Where(s => this.indicator.FullName != s.FullName && s.TimeStampsNotNullOnly.Count > 0);
        }

        /// <summary>
        /// Lists those candidates from all panels by uppercased FullName; unlike
        /// FillComboBoxWithSeries it does not drop repeats.
        /// </summary>
        void FillComboBoxWithIndicators(ComboBoxEdit comboBox) {
            comboBox.Properties.Items.Clear();
            foreach (var series in chartPanel.Chart.GetAllChartPanels().SelectMany(this.GetSeries)) {
                comboBox.Properties.Items.Add(series.FullName.ToUpper());
            }
            // select only if we have items
            if (comboBox.Properties.Items.Count > 0) {
                comboBox.SelectedIndex = 0; // not automatic
            }
        }

        /// <summary>
        /// A source that is a field of the bars (SeriesTypeOHLC) offers the fields its parameter
        /// allows, as values of that kind.
        /// </summary>
        void FillComboBoxWithFields(ComboBoxEdit comboBox, IndicatorParameter parameter) {
            comboBox.Properties.Items.Clear();
            // EnumValidator returns a function, and calling it yields the allowed fields, which
            // are added as objects. No item is preselected here; SetComboBoxSel in FillControls
            // picks the stored one by its string form.
            foreach (object field in parameter.EnumValidator(new IndicatorConfig(this.indicator), parameter)()) {
                comboBox.Properties.Items.Add(field);
            }
        }

        /// <summary>
        /// Fills the list with MATypes keys in the table's own order, so a combo position equals
        /// the table index used by SetMAComboSel and MATypeToStr.
        /// </summary>
        public void EnumMATypes(ComboBoxEdit comboBox) {
            comboBox.Properties.Items.Clear();
            foreach (string name in Indicator.MATypes.Keys) {
                comboBox.Properties.Items.Add(name);
            }
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Reverse lookup: finds the position of the type among the table's values and returns the
        /// key at that position.
        /// </summary>
        public string MATypeToStr(IndicatorType maType) {
            int index = Indicator.MATypes.IndexOfValue(maType);
            return Indicator.MATypes.Keys[index];
        }

        /// <summary>
        /// Selects by table position, relying on the combo having been filled by EnumMATypes; the
        /// bounds check leaves the selection alone when the position lies past the list.
        /// </summary>
        public void SetMAComboSel(ComboBoxEdit comboBox, IndicatorType paramDef) {
            int index = Indicator.MATypes.IndexOfValue(paramDef);
            if (index < comboBox.Properties.Items.Count) {
                comboBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Finds the first item whose ToString equals value exactly, case included, and selects it;
        /// with no match the current selection is kept.
        /// </summary>
        static void SetComboBoxSel(ComboBoxEdit comboBox, string value) {
            int index = -1;
            int i = 0;
            // find
            foreach (object item in comboBox.Properties.Items) {
                if (item.ToString() == value) {
                    index = i;
                    break;
                }
                i++;
            }
            if (index != -1) {
                comboBox.SelectedIndex = index;
            }
        }

        /// <summary>
        /// The Param helpers read the indicator's stored value for a parameter index, passing false
        /// to GetParameterValue, and convert it to the needed type.
        /// </summary>
        public string ParamStr(int index) {
            return Convert.ToString(this.indicator.GetParameterValue(index, false));
        }

        public int ParamInt(int index) {
            return Convert.ToInt32(this.indicator.GetParameterValue(index, false));
        }

        public IndicatorType ParamToIndicatorType(int index) {
            return (IndicatorType)this.indicator.GetParameterValue(index, false);
        }

        public double ParamDbl(int index) {
            return Convert.ToDouble(this.indicator.GetParameterValue(index, false));
        }

        /// <summary>
        /// The description depends only on the parameter's type, not on the indicator instance.
        /// </summary>
        internal string GetParamDescription(int index) {
            return JalvaDor.Indicators.Indicator.GetParamDescription(this.indicator.IndicatorParams[index].ParameterType);
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panel2;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;

        /// <summary>
        /// Releases designer components before the base form disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built frame: the OK/Cancel panel, the layout control whose Root is
        /// layoutControlGroup, and an error provider attached to the form; per-parameter editors
        /// are added later by FillControls.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndicatorPropertiesXtraForm));
            this.panel2 = new DevExpress.XtraEditors.PanelControl();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonOk);
            this.panel2.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // layoutControl1
            // 
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(670, 68, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup;
            // 
            // layoutControlGroup
            // 
            resources.ApplyResources(this.layoutControlGroup, "layoutControlGroup1");
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "layoutControlGroup1";
            this.layoutControlGroup.Size = new System.Drawing.Size(305, 249);
            this.layoutControlGroup.TextVisible = false;
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // IndicatorPropertiesXtraForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.panel2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IndicatorPropertiesXtraForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.panel2)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
