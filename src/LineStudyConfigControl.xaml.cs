/*
 * Lets the user pick a line study from the chart's current panel and edit it through a general
 * panel plus property and appearance tab panels. The Chart setter subscribes to
 * CurrentPanelChanged, so each panel switch runs SetPanelBinding, which rebinds the list to that
 * panel's LineStudiesCollection and re-selects the chart's selected study. Apply, end and cancel
 * go first to PanelGeral, then to the editable user controls found inside the property and
 * appearance panels. Before a different study is selected, or when the list gets focus, pending
 * binding changes are offered to the user to apply or discard. InitEdit attaches a chart and loads
 * user settings; Dispose detaches it.
 */
#region

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.LineStudies;
using JalvaDor.LineStudies.Channels;
using ContentControl = System.Windows.Controls.ContentControl;
using TabControl = System.Windows.Controls.TabControl;
using UserControl = System.Windows.Controls.UserControl;

#endregion

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for LineStudyConfigControl.xaml
    /// </summary>
    public partial class LineStudyConfigControl : IChartEditableObject
    {
        #region Statics

        /// <summary>
        /// Registered in the static constructor with a default of true; each change is written into
        /// the chart's user settings, which are then saved.
        /// </summary>
        public static DependencyProperty ShowDialogStudyProperty;

        #endregion

        #region Fields

        /// <summary>
        /// List item count seen at the last recomputation of column widths; with _visibility it
        /// decides when widths must be recomputed.
        /// </summary>
        private int _studyCount;

        /// <summary>
        /// Cleared by SetPanelBinding while it swaps ItemsSource, so a selection change raised then
        /// only sets the study's Selected flag to false instead of making it the chart's selected
        /// study.
        /// </summary>
        private bool _selectLineStudy = true;

        private StockChartX _chart;

        #endregion

        #region Property

        /// <summary>
        /// Falls back to the chart's selected study, then to the first item, and writes the result
        /// into the list, so reading it can raise SelectionChanged. Example: three studies, none
        /// selected in list or chart, gives item 0, which becomes selected.
        /// </summary>
        private LineStudy Current
        {
            get
            {
                var lineStudy = lstCollection.SelectedItem as LineStudy;
                if (lineStudy != null)
                    return lineStudy;

                if (this.Chart == null || lstCollection.Items.Count <= 0)
                    return null;

                lineStudy = this.Chart.LineStudySelected;
                if (lineStudy == null)
                    lineStudy = lstCollection.Items[0] as LineStudy;

                lstCollection.SelectedItem = lineStudy;
                return lineStudy;
            }
            set
            {
                // A null study is ignored, so the list selection stays as it was.
                if (value == null)
                    return;

                // A study from another panel needs the list rebound to its own collection; a study
                // on another chart also clears the old chart's selection and switches Chart.
                if (lstCollection.ItemsSource != value.Panel.LineStudiesCollection)
                {
                    if (this.Chart != null && this.Chart != value.Panel.Chart)
                    {
                        this.Chart.LineStudySelected = null;
                        this.Chart = value.Panel.Chart;
                    }

                    lstCollection.ItemsSource = value.Panel.LineStudiesCollection;
                }

                // When another study was selected and this one has a nonzero DrawAction, pending
                // edits on the old one are confirmed first and the change flag is cleared so the
                // switch does not prompt again.
                if (lstCollection.SelectedItem != null && lstCollection.SelectedItem != value && value.DrawAction != 0)
                {
                    if (this.Chart != null && this.Chart.HasChanges)
                    {
                        ConfirmApplyChanges();
                        Chart.HasChanges = false;
                    }

                    lstCollection.SelectedItem = value;
                }

                if (lstCollection.SelectedItem == null)
                {
                    if (!lstCollection.HasItems)
                        return;

                    lstCollection.SelectedItem = value;
                }

                OnLineStudySelectionChanged(value);
            }
        }

        public StockChartX Chart
        {
            get { return _chart; }
            // IsChartChanged is also true when either side is null. The old chart is unsubscribed
            // first so its panel changes stop rebinding this list; the list is bound before
            // subscribing.
            private set
            {
                if (!IsChartChanged(value))
                    return;

                if (_chart != null)
                {
                    _chart.LineStudySelected = null;
                    _chart.CurrentPanelChanged -= CurrentPanelChanged;
                }

                _chart = value;
                if (_chart == null)
                    return;

                SetPanelBinding();
                _chart.CurrentPanelChanged += CurrentPanelChanged;
            }
        }

        public bool ShowDialogStudy
        {
            get { return (bool) GetValue(ShowDialogStudyProperty); }
            set { SetValue(ShowDialogStudyProperty, value); }
        }

        #endregion

        #region Ctor/Dtor

        static LineStudyConfigControl()
        {
            ShowDialogStudyProperty =
                DependencyProperty.Register("ShowDialogStudy", typeof (bool), typeof (LineStudyConfigControl),
                    new FrameworkPropertyMetadata(true, OnShowDialogStudyChanged));
        }

        public LineStudyConfigControl()
        {
            // A null _visibility differs from every computed visibility, so the first scroll
            // change always sets column widths.
            _visibility = null;
            _selectLineStudy = true;

            InitializeComponent();
            DataContext = this;
            // Focusing the list offers pending edits to be applied or discarded before the user
            // picks another study.
            lstCollection.GotFocus += lstCollectionGotFocus;
        }

        #endregion

        #region Methods

        public void LineStudySelected(LineStudy lineStudy)
        {
            this.Current = lineStudy;
        }

        #region IChartEditableObject Members

        public void BeginEdit()
        {
            // Runs the selection handler directly, to mark the current study selected and clear
            // the chart's change flag.
            lstCollectionSelectionChanged(null, null);

            if (this.Current is IInput)
            {
                // Going through -1 makes selecting tab 1 a real selection change even when tab 1
                // was already selected.
                this.tabControl.SelectedIndex = -1;
                this.tabControl.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Returns the first UserControl in obj's visual tree as IChartEditableObject, or null when
        /// none is found or it does not implement that interface.
        /// </summary>
        public IChartEditableObject GetTabItem(DependencyObject obj)
        {
            return Utils.FindVisualChild<UserControl>(obj) as IChartEditableObject;
        }

        public Serialization.DataObjects.LineStudy FindSpecializedDefault(ContentControl contentControl, Serialization.DataObjects.LineStudy objectDefault)
        {
            IUserControlDefault userControlDefault = null;
            var userControl = Utils.FindVisualChild<UserControl>(contentControl);
            if (userControl == null) return objectDefault;

            // The user control contributes defaults only while its DataContext is the current
            // study; otherwise objectDefault comes back unchanged.
            if (userControl.DataContext == this.Current)
                userControlDefault = userControl as IUserControlDefault;

            if (userControlDefault != null)
                objectDefault = userControlDefault.DefineDefault(objectDefault);
            return objectDefault;
        }

        public void EndEdit()
        {
            if (this.Current == null)
                return;

            // PanelGeral is called directly; the other two panels go through their inner editable
            // control.
            PanelGeral.EndEdit();
            EndEdit(PanelProperties);
            EndEdit(appearancePanel);

            // Current is read again because the getter recomputes it from the list on each access.
            if (this.Current == null)
                return;

            this.Current.Repaint();
            this.Current.Selected = false;
            // Ending the edit deselects the study on the chart and stamps the chart's modification
            // time.
            this.Current.Chart.LineStudySelected = null;

            this.Current.Chart.SetLastModificationTime();
        }

        public void ApplyEdit()
        {
            if (this.Current == null)
                return;

            PanelGeral.ApplyEdit();
            ApplyEdit(PanelProperties);
            ApplyEdit(appearancePanel);

            if (this.Current == null)
                return;

            this.Current.Repaint();

            // Unlike EndEdit, the study stays selected after applying.
            this.Current.Selected = true;
            this.Current.Chart.SetLastModificationTime();
        }

        public void CancelEdit()
        {
            if (this.Current == null)
                return;

            PanelGeral.CancelEdit();
            CancelEdit(PanelProperties);
            CancelEdit(appearancePanel);

            if (this.Current == null)
                return;

            // Cancelling leaves the study unpainted and just deselects it.
            this.Current.Selected = false;
        }

        public void SetPanelBinding()
        {
            if (this.Chart == null)
                return;

            if (this.Chart.CurrentPanel == null)
                return;

            // The panel is looked up by the current panel's Index within PanelsCollection.
            var panel = this.Chart.PanelsCollection.ElementAt(this.Chart.CurrentPanel.Index);
            _selectLineStudy = false;

            lstCollection.ItemsSource = panel.LineStudiesCollection;
            _selectLineStudy = true;

            // Restores the chart's selected study; the Current setter ignores null.
            this.Current = this.Chart.LineStudySelected;
        }

        public void HelpEdit()
        {
            if (this.Chart == null)
                return;
            this.Chart.OpenHelp("StudyDefinition", 0);
        }

        public void InitEdit(StockChartX chart)
        {
            this.Chart = chart;
            // Each edit session starts on the first tab.
            tabControl.SelectedIndex = 0;

            InitializeUserSettings();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Unbinding the list drops its reference to the chart's study collection.
            lstCollection.ItemsSource = null;

            if (this.Chart != null)
                this.Chart.CurrentPanelChanged -= CurrentPanelChanged;
            _chart = null;
        }

        internal void ClearChartReference()
        {
            if (lstCollection != null)
                lstCollection.ItemsSource = null; // release reference to current chart
        }

        #endregion

        private void OnLineStudySelectionChanged(LineStudy lineStudy)
        {
            // When the selected tab is hidden, the first visible tab is selected; with none
            // visible the selection is left unchanged.
            var tabItem = this.tabControl.SelectedItem as TabItem;
            if (tabItem is TabItem)
                if (tabItem.Visibility != Visibility.Visible)
                {
                    foreach (object obj in this.tabControl.Items)
                    {
                        var item = obj as TabItem;
                        if (item is TabItem)
                            if (item.Visibility == Visibility.Visible)
                            {
                                this.tabControl.SelectedItem = item;
                                break;
                            }
                    }
                }
        }

        private bool IsChartChanged(StockChartX value)
        {
            // True when either reference is null, so clearing an already cleared chart still runs
            // the setter body.
            return _chart == null || value == null || _chart != value;
        }

        private void EndEdit(DependencyObject obj)
        {
            var tabItem = GetTabItem(obj);
            if (tabItem != null)
                tabItem.EndEdit();
        }

        private void ApplyEdit(DependencyObject obj)
        {
            var tabItem = GetTabItem(obj);
            if (tabItem != null)
                tabItem.ApplyEdit();
        }

        private void CancelEdit(DependencyObject obj)
        {
            var tabItem = GetTabItem(obj);
            if (tabItem != null)
                tabItem.CancelEdit();
        }

        private static void OnShowDialogStudyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
        {
            var lc = sender as LineStudyConfigControl;
            // Also fires when InitializeUserSettings loads a differing value, which saves the
            // settings again.
            if (lc != null) lc.Chart.UserSettings.ShowDialogStudy = Parse.ToBoolean(eventArgs.NewValue);
            if (lc != null) lc.Chart.SaveUserSettings();
        }

        private void InitializeUserSettings()
        {
            if (this.Chart == null)
                return;
            this.ShowDialogStudy = this.Chart.UserSettings.ShowDialogStudy;
        }

        private void lstCollectionGotFocus(object sender, RoutedEventArgs e)
        {
            ConfirmApplyChanges();
        }

        private bool HasChanges(ContentControl contentControl)
        {
            // A panel counts as changed only when its first UserControl has a BindingGroup with
            // changes.
            var userControl = Utils.FindVisualChild<UserControl>(contentControl);
            if (userControl == null)
                return false;

            if (userControl.BindingGroup != null)
                return Utils.HasChanges(userControl.BindingGroup);

            return false;
        }

        private void ConfirmApplyChanges()
        {
            // Nothing is asked unless a study is current and the chart flags changes.
            if (this.Current == null || !this.Chart.HasChanges)
                return;

            var applyChanges = false;
            // The panels are checked in order and the first one with changes triggers the prompt.
            if (this.PanelGeral.BindingGroup != null && Utils.HasChanges(this.PanelGeral.BindingGroup))
                applyChanges = true;
            else if (this.PanelProperties != null && HasChanges(this.PanelProperties))
                applyChanges = true;
            else if (this.appearancePanel != null && HasChanges(this.appearancePanel))
                applyChanges = true;

            if (applyChanges)
            {
                string strMessageText = String.Format(CultureResource.LINE_STUDY_CONFIRM_APPLY_CHANGES, this.Current.Name);
                string strCaptionText = CultureResource.LINE_STUDY_CONFIRM_APPLY_CHANGES_TITLE;

                MessageBoxResult userResponse = MessageBox.Show(strMessageText, strCaptionText,
                    MessageBoxButton.YesNo, MessageBoxImage.Question);

                // Yes applies every panel's edits; No cancels them all.
                if (userResponse == MessageBoxResult.Yes)
                    this.ApplyEdit();
                else
                    this.CancelEdit();
            }
        }

        private void btnDefineSettingsClick(object sender, RoutedEventArgs e)
        {
            if (this.Current == null)
                return;

            // Defaults are built in a chain: the study's own default, refined by the general
            // panel, then the properties panel, then the appearance panel, and stored back on the
            // study.
            Serialization.DataObjects.LineStudy objectDefault = PanelGeral.DefineDefault(this.Current.GetDefault());

            objectDefault = FindSpecializedDefault(PanelProperties, objectDefault);

            // The appearance panel contributes only for studies that have appearance settings.
            if (this.Current.HasAppearanceSettings)
                objectDefault = FindSpecializedDefault(this.appearancePanel, objectDefault);

            this.Current.SetDefault(objectDefault);
        }

        private void lstCollectionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marks the current study selected (or not, during a rebind) and clears the chart's
            // change flag, since the tabs now show a new study. Selected, it becomes the chart's
            // selected study, so the one selected before loses its selection.
            if (this.Current != null)
            {
                if (_selectLineStudy && this.Chart != null)
                    this.Chart.LineStudySelected = this.Current;
                else
                    this.Current.Selected = _selectLineStudy;
            }
            if (this.Chart != null)
                this.Chart.HasChanges = false;
        }

        #region Events Handlers

        private void CurrentPanelChanged(object sender, EventArgs e)
        {
            SetPanelBinding();
        }

        #endregion

        #region Buttons

        private void btnRemoveClick(object sender, RoutedEventArgs e)
        {
            if (this.Current == null)
                return;
            this.Current.RemoveLineStudy();
        }

        private void btnParallelLineClick(object sender, RoutedEventArgs e)
        {
            // Only trend lines can create a parallel line; any other study does nothing.
            IPosition item = this.Current as TrendLine;

            if (item == null || !(item is TrendLine))
                return;

            ((TrendLine) item).CreateParallelLine();
        }

        private void btnRestoreSettingsClick(object sender, RoutedEventArgs e)
        {
            if (this.Current == null)
                return;
            this.Current.RestoreDefault();
        }

        private void OnLockImageClick(object sender, MouseButtonEventArgs e)
        {
            // Uses the list's SelectedItem directly, so with nothing selected no fallback study is
            // chosen and the click does nothing.
            var lineStudy = this.lstCollection.SelectedItem as LineStudy;
            if (lineStudy == null) return;
            if(lineStudy.IsLocked) lineStudy.Unlock();
            else lineStudy.Lock();
        }

        #endregion

        #region events

        /// <summary>
        /// Vertical scrollbar visibility seen at the last width recomputation; null until the first
        /// scroll change.
        /// </summary>
        private Visibility? _visibility;

        private void lstCollection_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollBar = e.OriginalSource as ScrollViewer;

            if (scrollBar == null)
                return;

            // Widths are recomputed only when the scrollbar appears or disappears or the study
            // count changes, for example when an added study brings up the scrollbar.
            if (this._visibility != scrollBar.ComputedVerticalScrollBarVisibility || this._studyCount != this.lstCollection.Items.Count)
            {
                this._visibility = scrollBar.ComputedVerticalScrollBarVisibility;
                this._studyCount = this.lstCollection.Items.Count;

                ChangeColumnWidthByVisibility();
            }
        }

        private void ChangeColumnWidthByVisibility()
        {
            if (this.Chart == null)
                return;

            // One of two fixed widths is chosen by whether the vertical scrollbar is visible.
            var storedWidth = this._visibility == Visibility.Visible ? LineStudy.DEFAULT_COLUMN_WIDTH_SCROLL_VISIBLE : LineStudy.DEFAULT_COLUMN_WIDTH_SCROLL_COLLAPSED;
            
            // The width goes to every study in the chart's LineStudiesCollection, not just those
            // listed for the current panel.
            foreach (LineStudy lineStudy in this.Chart.LineStudiesCollection)
                lineStudy.StudyColumnWidth = storedWidth;
        }

        #endregion

        #endregion
    }
}
