/*
 * Coordinates a tabbed configuration panel for a StockChartX chart. Three child editors (line
 * study, option and formula), keyed by tab type in a dictionary, receive every edit lifecycle
 * call: begin, apply, end, cancel, init and dispose. Assigning Chart makes it the DataContext and
 * hands it to each editor through InitEdit. The selected tab is mirrored into a dependency
 * property whose integer value doubles as the tab index. StartListener binds the chart's
 * HasChanges two-way to a change listener, and StopListener or Dispose releases it.
 */
namespace JalvaDor
{

   using System;
   using System.Collections.Generic;
   using System.Linq;

   using System.Windows;
   using System.Windows.Input;
   using System.Windows.Controls;
   using System.Windows.Data;
   using System.Windows.Markup;

   /// <summary>
   /// ChartBase configuration window control
   /// </summary>
   public partial class InstrumentConfigControl
   {
      #region Dependency Property

      public static DependencyProperty TabItemSelectedProperty;

      [System.Security.SecuritySafeCritical]
      static InstrumentConfigControl() {
          // The default is Option, so HelpEdit and UpdateSelectedTab use the Option entry until a
          // tab is actually selected.
          TabItemSelectedProperty = DependencyProperty.Register("TabItemSelected", typeof(TabItemType), typeof(InstrumentConfigControl), new FrameworkPropertyMetadata(TabItemType.Option));
      }

      #endregion

      public static bool IsPreparedForInterop { get; private set; }

      #region Public Properties

      /// <summary>
      /// ChartBase
      /// </summary>
      private StockChartX _chart;

      public TabItemType TabItemSelected {
            get { return (TabItemType) GetValue(TabItemSelectedProperty); }
            set { SetValue(TabItemSelectedProperty, value); }
        }

      public void ClearChartReference() {
         // This goes through the Chart setter, so DataContext is cleared and InitEdit(null)
         // reaches every editor before the two children clear their own references.
         Chart = null;

         if (FormulaConfig != null) {
             FormulaConfig.ClearChartReference();
         }
         if (LineStudyConfigControl != null) {
             LineStudyConfigControl.ClearChartReference();
         }
      }

      public StockChartX Chart
      {
          get { return _chart; }
          set
          {
              _chart = value;

              // Set safe Cast
              DataContext = _chart;

              // Runs on every assignment, null included, so editors always see the current chart.
              InitEdit(_chart);
          }
      }

      public IList<IChartEditableObject> EditableControls {
          // Returns a new list, so callers can change it without touching the dictionary.
          get { return _controls.Values.ToList(); }
      }

      #endregion

      #region Children Property

      public LineStudyConfigControl LineStudyConfigControl { get { return LineStudyConfig; } }

      #endregion

      #region Construct

      public InstrumentConfigControl()
      {
          // Set Language Property
          Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);

          InitializeComponent();

          // Filled after InitializeComponent, because the named child controls exist only after
          // it; Add throws if a tab key repeats.
          _controls = new Dictionary<TabItemType, IChartEditableObject>();

          _controls.Add(TabItemType.LineStudy, LineStudyConfig);

          _controls.Add(TabItemType.Option, OptionConfig);

          _controls.Add(TabItemType.Formula, FormulaConfig);
      }

      #endregion

      #region Initialize

      /// <summary>
      /// Guards against subscribing tbConfigSelectionChanged more than once when InitializeEvents
      /// is called again.
      /// </summary>
      public bool IsEventsAssigned;
      public void InitializeEvents()
      {
          if (!IsEventsAssigned)
          {
              tbConfig.SelectionChanged += tbConfigSelectionChanged;
          }

          IsEventsAssigned = true;
      }

      #endregion

      #region Public Methods

      public void Close()
      {
          InstrumentConfigForm.Instance.Close();
      }

      /// <summary>
      /// Like EndEdit, but the window stays open; each editor applies first, then the chart ends
      /// its edit.
      /// </summary>
      public void ApplyEdit()
      {
          foreach (IChartEditableObject obj in _controls.Values)
          {
              obj.ApplyEdit();
          }

          if (Chart != null)
          {
              Chart.EndEdit();
          }
      }

      public void BeginEdit()
      {
          foreach (IChartEditableObject obj in _controls.Values)
          {
              obj.BeginEdit();
          }
      }

      public void HelpEdit()
      {
          IChartEditableObject obj;

          if (_controls.TryGetValue(TabItemSelected, out obj))
          {
              obj.HelpEdit();
          }
      }

      public void CancelEdit()
      {
          Action del = () =>
          {
              foreach (IChartEditableObject obj in _controls.Values)
              {
                  obj.CancelEdit();
              }
          };

          // CancelEdit may be reached from a non-UI thread; Dispatcher.Invoke runs the editors'
          // rollback synchronously on the control's thread.
          if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
          {
              Dispatcher.Invoke(del);
          }
          else
          {
              del.Invoke();
          }
      }

      public void EndEdit()
      {
          foreach (IChartEditableObject obj in _controls.Values)
          {
              obj.EndEdit();
          }

          if (Chart != null)
          {
              Chart.EndEdit();
          }
      }

      public void InitEdit(StockChartX chart)
      {
          // Every dictionary value is an IChartEditableObject, so the cast back always succeeds.
          foreach (System.ComponentModel.IEditableObject obj in _controls.Values)
          {
              (obj as IChartEditableObject).InitEdit(chart);
          }
      }

      #endregion

      #region Dispose IDisposable

      public void Dispose()
      {
          // The listener is released first; ClearValue then removes the HasChanges binding that
          // StartListener put on the chart.
          StopListener();

          if (Chart != null)
          {
              Chart.ClearValue(StockChartX.HasChangesProperty);
          }

          foreach (IChartEditableObject obj in _controls.Values)
          {
              obj.Dispose();
          }

          // The field is cleared directly rather than through the setter, so InitEdit is not
          // called on editors that were just disposed.
          _chart = null;
          DataContext = null;
      }

      #endregion

      #region Set & Update Property Change

     public void StartListener()
      {
          // A second call disposes the old listener before creating a new one; with no chart, no
          // listener is left at all.
          if (_listener != null) { StopListener(); }

          if (Chart == null) { return; }

          _listener = new
          ListenerControlChange(this);

          Binding binding = new Binding();

          binding.Path = new PropertyPath("HasChanges");

          binding.Mode = BindingMode.TwoWay;

          binding.Source = _listener;

          // TwoWay lets HasChanges flow both from the chart to the listener and back.
          Chart.SetBinding(StockChartX.HasChangesProperty, binding);
      }

    public void UpdateSelectedTab()
      {
          // The enum value is the tab index, so the enum order must match the tab order; a value
          // of 2 selects the third tab. An index past the item count throws.
          int          nIndex  = (int) TabItemSelected;
          TabItem      tabItem = tbConfig.Items[nIndex] as TabItem;
          // Skips the assignment when that tab is already selected, which avoids a redundant
          // SelectionChanged.
          if (tabItem != null && tbConfig.SelectedIndex != nIndex)
          {
              tbConfig.SelectedIndex = nIndex;
          }
      }

      public void StopListener()
      {
          if (_listener != null)
          {
              _listener.Dispose();
          }

          _listener = null;
      }

      #endregion

      #region Event

      private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
      {
          // The window's own close is stopped, and edits are rolled back before the shared form
          // instance closes.
          e.Cancel = true;

          CancelEdit();

          Close();
      }

      private void btnOKClick(object sender, RoutedEventArgs e)
      {
          EndEdit();

          Close();
      }

      private void btnApplyClick(object sender, RoutedEventArgs e)
      {
          ApplyEdit();
      }

      private void btnHelpClick(object sender, RoutedEventArgs e)
      {
          HelpEdit();
      }

      private void btnCancelClick(object sender, RoutedEventArgs e)
      {
          CancelEdit();

          Close();
      }

      private void btnCloseClick(object sender, RoutedEventArgs e)
      {
          // Edits are only rolled back when the chart reports unsaved changes.
          if (Chart != null && Chart.HasChanges)
          {
              CancelEdit();
          }

          Close();
      }

      private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
      {
          CancelEdit();

          Close();
      }

      private void tbConfigSelectionChanged(object sender, SelectionChangedEventArgs e)
      {
          // SelectedIndex is -1 when nothing is selected; in that case TabItemSelected keeps its
          // last value.
          if (tbConfig.SelectedIndex > -1)
          {
              TabItemSelected =  (TabItemType) tbConfig.SelectedIndex;
          }
      }
      #endregion

      #region Fields

      /// <summary>
      /// Null whenever no listener is active.
      /// </summary>
      private ListenerControlChange _listener;

      private Dictionary<TabItemType, IChartEditableObject> _controls;

      #endregion
    }
}
