/*
 * Keeps one shared dialog window that hosts a WPF configuration control through an ElementHost and
 * edits the settings of one chart at a time. ShowWindow is the main entry point. It hands the form
 * to the chart once, swaps in the chart, selects a tab, shows the window owned by the chart's
 * application window and starts an edit. When the user closes the window, the edit is cancelled
 * and the window is hidden rather than destroyed, so the same instance is reused. Disposing clears
 * bindings and resets the shared instance, so the next access builds a new form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using JalvaDor.Controls;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.Serialization;

using ElementHost = System.Windows.Forms.Integration.ElementHost;

namespace JalvaDor
{
    public class InstrumentConfigForm : BaseForm
    {
        /// <summary>
        /// The one shared form. CreateInstance builds it lazily, and DisposeControls sets it back
        /// to null.
        /// </summary>
        private static InstrumentConfigForm _instance;
        /// <summary>
        /// Set to true after a chart has been given the form through InitializeInstrumentConfig. It
        /// returns to false whenever a new form is built, so the next ShowWindow prepares that form
        /// again.
        /// </summary>
        private static bool isPreparedForInterop;
        private ElementHost _elementHost;
        private IContainer components;
        private InstrumentConfigControl _configControl;

        public InstrumentConfigControl ConfigControl
        {
            get { return _configControl; }
        }

        public TabItemType TabItemSelected
        {
            get { return _configControl.TabItemSelected; }
            set { _configControl.TabItemSelected = value; }
        }

        public void ClearChartReference()
        {
            Chart = null;
        }

        public StockChartX Chart
        {
            get { return _configControl.Chart; }
            // Returns early when there is no control or the chart counts as unchanged. A null
            // value clears the control's reference, and a non-null value is set and also becomes
            // the window title.
            set
            {
                if (_configControl == null)
                    return;

                if (!IsChartChanged(value))
                    return;

                if (value != null)
                    _configControl.Chart = value;
                else
                    _configControl.ClearChartReference();

                if (value != null)
                    Text = value.FullConfigName;

                // Runs after both null and non-null assignments that pass the change check.
                this.ConfigControl.StartListener();
            }
        }

        /// <summary>
        /// Reading this creates the form if none exists, so CreateInstance never returns null.
        /// </summary>
        public static InstrumentConfigForm Instance
        {
            get { return CreateInstance(); }
        }

        public static bool IsPreparedForInterop
        {
            get
            {
                return isPreparedForInterop;
            }
            private set
            {
                isPreparedForInterop = value;
            }
        }

        /// <summary>
        /// Reading this also creates the form when none exists yet.
        /// </summary>
        public static bool ShowDialogStudy
        {
            get
            {
                return Instance.ConfigControl.LineStudyConfig.ShowDialogStudy;
            }
        }

        public InstrumentConfigForm()
        {
            InitializeComponent();

            StartPosition = FormStartPosition.CenterParent;

            FormClosing += WindowClosing;
            // Must follow InitializeComponent, because _elementHost is only created there.
            _configControl = new InstrumentConfigControl();
            _elementHost.Child = _configControl;
        }

        public static InstrumentConfigForm CreateInstance()
        {
            if (_instance == null)
            {
                _instance = new InstrumentConfigForm();
                IsPreparedForInterop = false;
            }

            return _instance;
        }

        public static void LineStudySelected(JalvaDor.LineStudies.LineStudy lineStudy)
        {
            Instance.ConfigControl.LineStudyConfig.LineStudySelected(lineStudy);
        }

        public static void ShowWindow(StockChartX chart, TabItemType tabItemSelected = TabItemType.Option)
        {
            if (IsPreparedForInterop == false)
            {
                chart.InitializeInstrumentConfig(CreateInstance());
            }

            IsPreparedForInterop = true;

            // Clearing first makes the next assignment count as a change even when the same chart
            // is passed again. That way the setter still reaches StartListener.
            Instance.Chart = null;

            Instance.Chart = chart;
            Instance.TabItemSelected = tabItemSelected;
            Instance.ConfigControl.UpdateSelectedTab();

            if (Instance.IsDisposed == false)
            {
                // The owner is the chart's application window. The title is set again after
                // showing.
                Instance.Show(chart.GetAppWindowHandle());
                Instance.Text = chart.FullConfigName;
                Instance.BeginEdit();

                Instance.ConfigControl.InitializeEvents();
            }
        }

        public static void CloseWindow()
        {
            var instrumentConfigForm = Instance;
            if (instrumentConfigForm != null)
                Instance.Close();
        }

        /// <summary>
        /// This hides Form.Show(IWin32Window), so only calls made through this class's type reach
        /// it.
        /// </summary>
        public void Show(IWin32Window owner)
        {
            // Shown again while open (another drawing edited), the window stays as it is.
            if (!Visible)
            {
                base.Show(owner);
            }

            if (ConfigControl != null && Instance.IsDisposed)
            {
                ConfigControl.InitEdit(Chart);
            }
        }

        /// <summary>
        /// Hides instead of closing. When called from a thread other than the form's UI thread, the
        /// hide is marshalled there with Invoke.
        /// </summary>
        public void Close()
        {
            var action = new Action(HideWindow);
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        private void HideWindow()
        {
            if (Visible)
            {
                // After hiding, focus goes back to the chart being edited, if there is one.
                Hide();
                if (Chart != null)
                    Chart.Focus();
            }
        }

        public void ApplyEdit()
        {
            _configControl.ApplyEdit();
        }

        public void BeginEdit()
        {
            _configControl.BeginEdit();
        }
        
        public void HelpEdit()
        {
            _configControl.HelpEdit();
        }

        public void CancelEdit()
        {
            _configControl.CancelEdit();
        }

        public void EndEdit()
        {
            _configControl.EndEdit();
        }

        /// <summary>
        /// Uses the same clear-then-set pattern as ShowWindow, so the chart is always treated as
        /// newly assigned.
        /// </summary>
        public void InitEdit(StockChartX chart)
        {
            if (_configControl == null)
                return;

            Chart = null;
            Chart = chart;
        }

        public void ClearAllBindings()
        {
            if (_instance != null)
                if (_instance.ConfigControl != null)
                    System.Windows.Data.BindingOperations.ClearAllBindings(_instance.ConfigControl);
        }

        /// <summary>
        /// Two charts count as the same when their hash codes are equal. A null on either side
        /// counts as a change. For example, a current chart with a null value returns true, and so
        /// does no current chart with a non-null value.
        /// </summary>
        private bool IsChartChanged(StockChartX value)
        {
            if (_configControl.Chart != null)
            {
                if (value != null)
                {
                    if( _configControl.Chart.GetHashCode() == value.GetHashCode())
                        return false;
                }
            }

            return true;
        }

        private void WindowClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form alive. Pending edits are discarded and the
            // window is only hidden.
            e.Cancel = true;
            CancelEdit();
            Close();
        }

        protected void DisposeControls(bool disposing)
        {
            if (IsDisposed)
                return;

            if (!disposing)
                return;

            ClearAllBindings();

            // Detached first so that later closing requests are no longer cancelled by
            // WindowClosing.
            this.FormClosing -= this.WindowClosing;
            this.Close();

            if (this._configControl != null)
            {
                this._configControl.Dispose();
                this._configControl = null;
            }

            if (this._elementHost != null)
            {
                this._elementHost.Child = null;
            }

            // The next Instance access builds a fresh form, and that also resets
            // IsPreparedForInterop.
            _instance = null;
        }

        /// <summary>
        /// Managed cleanup of the hosted control and the components container only happens when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeControls(disposing);

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Code generated by Windows Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this._elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 0);
            this._elementHost.Name = RequestContext.Ⴓ(6, 27, 2060749060);
            this._elementHost.Size = new System.Drawing.Size(525, 371);
            this._elementHost.TabIndex = 0;
            this._elementHost.Text = RequestContext.Ⴓ(1, 25, 2060749059);
            this._elementHost.Child = null;
            // 
            // InstrumentConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 371);
            this.Controls.Add(this._elementHost);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font(JalvaDor.Commands.LineStudyLockUnlockAllCommand.Ⴍ(1268036739, typeof(InstrumentConfigForm), 4), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = RequestContext.Ⴓ(2, 25, 2060749070);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = RequestContext.Ⴓ(4, 1, 2060749064);
            this.TopMost = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
