/*
 * Edits the LineStudy bound as this control's DataContext through bindings grouped in
 * PanelLineStudy's BindingGroup. Ending or applying an edit commits that group, and cancelling
 * rolls it back. DefineDefault copies the pending appearance values into a serializable default
 * object. When a study is bound, the appearance box is hidden for IInput studies and for studies
 * with their own appearance settings. Click handlers reset the appearance, flip the orientation or
 * set the palette colour, and Dispose detaches the palette's ItemsSource binding.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using JalvaDor.Interfaces;
using JalvaDor.LineStudies;
using JalvaDor.Factory;
using JalvaDor.Commands;

namespace JalvaDor
{
    public partial class TabLineStudy : UserControl, IChartEditableObject, IEditableObject, IDisposable, IUserControlDefault
    {
        public LineStudy Current
        {
            // Yields null when DataContext is absent or is not a LineStudy; DefineDefault reads it
            // without a check, so it needs a LineStudy context.
            get { return DataContext as LineStudy; }
        }

        public TabLineStudy()
        {
            InitializeComponent();
            // Hooked here so the appearance box visibility is recomputed each time a new study is
            // bound.
            DataContextChanged += OnDataContextChanged;
        }

        #region IEditableObject Membres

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
            Utils.AcceptChanges(PanelLineStudy.BindingGroup);
        }

        public void ApplyEdit()
        {
            Utils.AcceptChanges(PanelLineStudy.BindingGroup);
        }

        public void CancelEdit()
        {
            Utils.RollbackChanges(PanelLineStudy.BindingGroup);
        }

        public JalvaDor.Serialization.DataObjects.LineStudy DefineDefault(JalvaDor.Serialization.DataObjects.LineStudy defaultObject)
        {
            if (defaultObject == null)
            {
                // A null default comes back as is, without reading any binding.
                return defaultObject;
            }
            BindingGroup bindingGroup = PanelLineStudy.BindingGroup;
            if (!Current.HasAppearanceSettings)
            {
                // A study with appearance settings takes its stroke from its appearance page.
                // Each default is read from the pending binding values, so edits not yet committed
                // are saved too; the stored value is the fallback.
                defaultObject.Stroke = TryGetStrokeText(defaultObject.Stroke);
                defaultObject.StrokeThickness = Utils.GetTargetValue(bindingGroup, "StrokeThickness", defaultObject.StrokeThickness);
                defaultObject.StrokeType = Utils.GetTargetEnumValue<LinePattern>(bindingGroup, "StrokeType", defaultObject.StrokeType);
                defaultObject.IsCustomizedColor = Utils.GetTargetValue(bindingGroup, "IsCustomizedColor", defaultObject.IsCustomizedColor);
            }
            // Anchor points are cleared for every non-null default, so a saved default keeps
            // appearance but no position.
            defaultObject.StartPoint = null;
            defaultObject.EndPoint = null;
            return defaultObject;
        }

        #endregion

        #region IDisposable Membres

        public void Dispose()
        {
            BindingOperations.ClearBinding(colorPalette, ColorPalette.ItemsSourceProperty);
        }

        #endregion

        #region Events

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Object current = Current;
            if (current == null)
                return;

            // Because || short-circuits, the cast below runs only for studies that are not IInput;
            // an IInput study collapses the box whatever its HasAppearanceSettings.
            Boolean isChartGesture = current  is IInput;
            bool visibility = isChartGesture || ((LineStudy)current).HasAppearanceSettings;
            appeareanceGroupBox.Visibility = visibility ? Visibility.Collapsed : Visibility.Visible;
        }

        private void OnClickDefaultApearence(object sender, RoutedEventArgs e)
        {
            if(Current != null)
            {
                // These setters write to the study itself rather than going through the binding
                // group.
                Current.Stroke = Current.DefaultColor;
                Current.StrokeThickness = 1;
                Current.StrokeType = LinePattern.Solid;
            }
        }

        private void OnClickRevertOrientation(object sender, RoutedEventArgs e)
        {
            // Studies that are not IRevertible give null here, and the check below then skips
            // them.
            Object temp = Current as IRevertible;
            if (temp is IRevertible)
            {
                ((IRevertible)temp).RevertOrientation();
            }
        }

        private void EnabledColorSchemeClick(object sender, RoutedEventArgs e)
        {
            // Only a CheckBox sender gives a state; any other sender leaves isChecked null and
            // changes nothing, and unchecking also leaves the colour as it was.
            ToggleButton chk = sender as CheckBox;
            bool? isChecked = chk == null ? (bool?)null : chk.IsChecked;

            if (isChecked == true)
            {
                colorPalette.SelectedColor = (Color) ColorConverter.ConvertFromString("#FFFFFF");
            }
        }

        #endregion

        #region Private methods

        private String TryGetStrokeText(String defaultStroke)
        {
            // If the stored text yields no brush, that text is returned unchanged. Otherwise the
            // pending Stroke brush is read with the stored brush as fallback and saved as its
            // ToString text.
            Brush defaultBrush = BrushFactory.TryCreate(defaultStroke);
            object result = defaultStroke;
            if (defaultBrush != null)
            {
                Brush targetResult = Utils.GetTargetValue(PanelLineStudy.BindingGroup, "Stroke", defaultBrush);
                if (targetResult != null)
                    result = targetResult.ToString();
            }
            return result as String;
        }

        #endregion
    }
}
