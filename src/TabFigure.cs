/*
 * A WPF user control that edits a figure line study's fill and opacity through the binding group
 * of PanelFigure. The edit callbacks commit or roll back that group. DefineDefault copies the
 * panel's current fill and opacity into a serializable default object. Checking the fill box sets
 * a half-opaque default color, and unchecking it sets a transparent, fully opaque one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace JalvaDor
{
  public partial class TabFigure : UserControl, IChartEditableObject, IUserControlDefault
  {
    public TabFigure()
    {
      InitializeComponent();
      // Sharing the panel's group lets EndEdit, ApplyEdit and CancelEdit act on every binding
      // inside PanelFigure.
      BindingGroup = PanelFigure.BindingGroup;
    }

    public LineStudies.LineStudy Current
    {
      get { return DataContext as LineStudies.LineStudy; }
    }

    public void HelpEdit() { }
    public void InitEdit(StockChartX chart) { }
    public void BeginEdit() { }

    public void EndEdit()
    {
      Utils.AcceptChanges(BindingGroup);
    }

    public void ApplyEdit()
    {
      Utils.AcceptChanges(BindingGroup);
    }

    public void CancelEdit()
    {
      Utils.RollbackChanges(BindingGroup);
    }

    public Serialization.DataObjects.LineStudy DefineDefault(Serialization.DataObjects.LineStudy defaultObject)
    {
      var figure = defaultObject as Serialization.DataObjects.IFigure;
      if (figure != null)
      {
        figure.FillChild = TryGetFillText(figure.FillChild);
        figure.OpacityChild = Utils.GetTargetValue<double>(PanelFigure.BindingGroup, "OpacityChild", figure.OpacityChild);
      }
      return defaultObject;
    }

    public void Dispose() { }

    private void OnFillEnabledChecked(object sender, RoutedEventArgs e)
    {
      var checkBox = sender as CheckBox;
      if (checkBox == null)
        return;

      // Only a transparent color is replaced, so a color the user already picked survives
      // re-checking.
      if (checkBox.IsChecked == true && colorControl.SelectedColor == Colors.Transparent)
      {
        colorControl.SelectedColor = ((SolidColorBrush)Current.DefaultColor).Color;
        opacityControl.SelectedOpacity = 0.5;
      }
      else if (checkBox.IsChecked == false)
      {
        colorControl.SelectedColor = Colors.Transparent;
        opacityControl.SelectedOpacity = 1d;
      }
    }

    private string TryGetFillText(string defaultFill)
    {
      string fillText = defaultFill;
      // If the text cannot be turned into a brush, it is returned unchanged.
      Brush brush = Factory.BrushFactory.TryCreate(defaultFill);
      if (brush != null)
      {
        brush = Utils.GetTargetValue<Brush>(PanelFigure.BindingGroup, "FillChild", brush);
        if (brush != null)
          fillText = brush.ToString();
      }
      return fillText;
    }
  }
}
