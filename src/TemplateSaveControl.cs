using System;
using System.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using JalvaDor.Controls;
using System.Windows.Resources;
using JalvaDor.Resources;

namespace JalvaDor
{
    public partial class TemplateSaveControl : UserControl, IInteropWindow, IComponentConnector
    {
        #region Private Members
        /// <summary>
        /// Set only by the chart constructor; the parameterless constructor leaves it null, and
        /// every handler except BindComboTemplates dereferences it without a check.
        /// </summary>
        private StockChartX Chart { get; set; }
        #endregion Private Members

        #region Public Members
        System.Windows.Forms.Form mainWindow;
        public System.Windows.Forms.Form MainWindow
        {
            get { return mainWindow; }
            // The "as" cast is a no-op because value is already typed as Form; a null assignment
            // stays null and makes every Close call below throw.
            set { mainWindow = value; }
        }
        public String Title
        {
            get { return CultureResource.TEMPLATE_SAVE_TITLE; }
        }
        #endregion Public Members
        #region Constructor
        public TemplateSaveControl(StockChartX chart)
        {
            InitializeComponent();
            this.Chart = chart;
            // Must run after InitializeComponent, since it fills cmbNewTemplate, and after Chart
            // is assigned, or it returns without listing anything.
            BindComboTemplates();
            CultureResource.TranslateForm(this, this);
        }

        public TemplateSaveControl()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Events
        /// <summary>
        /// Occurs when [load form].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void TemplateSaveControl_Loaded(object sender, RoutedEventArgs e)
        {
            cmbNewTemplate.Focus();
        }
        #endregion Events

        #region UI Methods

        /// <summary>
        /// Binds the combo templates.
        /// </summary>
        private void BindComboTemplates()
        {
            if (this.Chart == null)
                return;

            var templates = this.Chart.GetTemplates();

            cmbNewTemplate.Items.Clear();
            // Assumes GetTemplates returns a List of string; any other type makes the "as" cast
            // yield null and the foreach throw.
            foreach (var template in templates)
            {
                cmbNewTemplate.Items.Add(template);
            }

            // Pre-fills the editable box with the last applied template, so pressing OK at once
            // offers to overwrite that template.
            cmbNewTemplate.Text = (string.IsNullOrEmpty(Chart.LastTemplateApplied)) ? string.Empty : Chart.LastTemplateApplied;

        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var templateName = cmbNewTemplate.Text;

            // Validates the full text with allText true, so names up to 32 characters pass here
            // while typing is stopped earlier at 31.
            if (!Templates.Util.IsValidValue(templateName, cmbNewTemplate.Text, true))
            {
                // A rejected name clears the box rather than leaving the bad text for editing.
                cmbNewTemplate.Text = string.Empty;
                 System.Media.SystemSounds.Beep.Play();
                return;
            }

            // Existence is asked of the chart, not of the combo items, so the overwrite prompt
            // covers templates the list may not show.
            if (this.Chart.ExistTemplate(templateName)) {

                MessageBoxResult result = MessageBox.Show(CultureResource.TEMPLATE_SAVE_ALERT_CONTAINS_TEXT + templateName +  CultureResource.TEMPLATE_SAVE_ALERT_QUESTION_TEXT, CultureResource.TEMPLATE_SAVE_ALERT_TITLE, MessageBoxButton.YesNo, MessageBoxImage.None);

                // Any answer other than Yes, including closing the box, keeps the existing
                // template and leaves this dialog open.
                if (result != MessageBoxResult.Yes)
                    return;
            } 

            CreateTemplate(templateName);
        }

        /// <summary>
        /// Function to create a new Template
        /// </summary>
        /// <param name="templateName">name for the new Template</param>
        private void CreateTemplate(string templateName)
        {
            // A name not present in the combo list counts as new, and only new names go on to the
            // settings dialog.
            int indexToLastTemplateApplied = cmbNewTemplate.Items.IndexOf(templateName);
            if (indexToLastTemplateApplied < 0)
            {
                Chart.SaveTemplate(templateName);
                // The save dialog closes before the settings dialog opens, so the two are never
                // shown together.
                MainWindow.Close();

                //Open Template Config
                ShowConfigTemplate(templateName);

                return;
            } 
            else
            {
                Chart.SaveTemplate(templateName);

                MainWindow.Close();                
            }
        }

        /// <summary>
        /// Opens the configuration window.
        /// </summary>
        /// <param name="text">The text.</param>
        private void ShowConfigTemplate(string text)
        {
            //Load the configuration window
            var dialog = new TemplateConfigControl(this.Chart, text);

            if (dialog is TemplateConfigControl)
            {
                this.Chart.ShowInteropDialog(dialog);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Also reached from Escape with null arguments, so it must not use sender or e.
            MainWindow.Close();
        }

        /// <summary>
        /// Handles the Click event of the btnHelp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            Chart.OpenHelp("Templates", 0);
        }

        /// <summary>
        /// Handles the PreviewTextInput event of the txtNewTemplate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void txtNewTemplate_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Checks the incoming characters with allText false, which rejects them once the
            // current text reaches 32 characters.
            var valueIsValid = Templates.Util.IsValidValue(e.Text, cmbNewTemplate.Text, false);

            if (!valueIsValid)
            {
                SystemSounds.Beep.Play();
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void UserControl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Reuses the Cancel path so Escape and the button close the host form the same
                // way.
                btnCancel_Click(null, null);
            }

        }
        #endregion
    }
}
