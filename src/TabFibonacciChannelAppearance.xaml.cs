/*
 * WPF tab page for editing a Fibonacci channel line study's appearance: the main and Fibonacci
 * stroke colors, thicknesses, types and customized-color flags. Editing is delegated to mainPanel:
 * EndEdit and ApplyEdit both commit its changes, while CancelEdit rolls them back. DefineDefault
 * reads the panel's target values back onto a FibonacciChannel, passing each property's current
 * value to every lookup. Stroke colors travel as text and are turned into brushes for the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using JalvaDor.Factory;
using JalvaDor.Framework;
using JalvaDor.Serialization;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.Serialization.DataObjects.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for TabFibonacciChannelAppearance.xaml
    /// </summary>
    public partial class TabFibonacciChannelAppearance : UserControl, IChartEditableObject, IUserControlDefault
    {
        public TabFibonacciChannelAppearance()
        {
            InitializeComponent();
        }

        #region IChartEditableObject Members

        public void InitEdit(StockChartX chart)
        {
        }

        public void ApplyEdit()
        {
            mainPanel.AcceptChanges();
        }

        public void HelpEdit()
        {
        }

        #endregion

        #region IEditableObject Members

        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
            // Discards pending panel changes. BeginEdit records nothing, so mainPanel alone tracks
            // what to undo.
            mainPanel.RollbackChanges();
        }

        public void EndEdit()
        {
            mainPanel.AcceptChanges();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            colorPalette.ClearValue(ColorPalette.ItemsSourceProperty);
        }

        #endregion

        #region IUserControlDefault Members

        public LineStudy DefineDefault(LineStudy defaultObject)
        {
            // Line studies that are not a FibonacciChannel are returned untouched.
            var line = defaultObject as FibonacciChannel;
            if (line != null)
            {
                line.Stroke = TryGetStrokeText("Stroke", defaultObject.Stroke);
                line.StrokeThickness = mainPanel.GetTargetValue("StrokeThickness", defaultObject.StrokeThickness);
                line.StrokeType = mainPanel.GetTargetEnumValue("StrokeType", defaultObject.StrokeType);
                line.IsCustomizedColor = mainPanel.GetTargetValue("IsCustomizedColor", defaultObject.IsCustomizedColor);
                line.FibonacciStroke = TryGetStrokeText("FibonacciStroke", line.FibonacciStroke);
                line.FibonacciStrokeThickness = mainPanel.GetTargetValue("FibonacciStrokeThickness", line.FibonacciStrokeThickness);
                line.FibonacciStrokeType = mainPanel.GetTargetEnumValue("FibonacciStrokeType", line.FibonacciStrokeType);
                line.IsCustomizedFibonacciColor = mainPanel.GetTargetValue("IsCustomizedFibonacciColor", line.IsCustomizedFibonacciColor);
            }

            return defaultObject;
        }

        #endregion

        private void EnabledColorSchemeClick(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;

            // Checking either box resets its palette to black. Unchecking leaves the current
            // selection.
            if (checkBox is CheckBox && checkBox.IsChecked == true)
                GetColorPalette(checkBox).SelectedColor = Colors.Black;
        }

        private ColorPalette GetColorPalette(CheckBox checkBox)
        {
            // Any checkbox other than enabledColorSchemeCheckBox maps to the Fibonacci palette.
            return checkBox == enabledColorSchemeCheckBox ? colorPalette : fibonacciColorPalette;
        }

        private string TryGetStrokeText(string property, string defaultStroke)
        {
            // Stroke text that BrushFactory cannot parse yields WhiteSmoke as the brush handed to
            // the panel.
            Animatable brush = BrushFactory.TryCreate(defaultStroke) ?? Brushes.WhiteSmoke;
            brush = mainPanel.GetTargetValue(property, (Brush) brush);

            // A null brush keeps the original text. Otherwise the brush's string form is used,
            // e.g. a SolidColorBrush gives text like "#FFF5F5F5".
            return brush == null ? defaultStroke : brush.ToString();
        }
    }
}
