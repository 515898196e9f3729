/*
 * A popup that lists the actions allowed for a selected zoom area and reports the chosen one.
 * PrepareActions rebuilds the list from the chart's EnableZoomAreaZoom and EnableSectionAreaStatic
 * flags, in that order. OnApplyTemplate binds that same collection to the template's ListBox.
 * Picking an entry raises SelectionChanged with its ZoomAreaAction. Collapsing the popup clears
 * the selection, so the same entry can fire again the next time it is chosen.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JalvaDor
{
    [TemplatePart(Name = PART_ActionList, Type = typeof(ListBox))]
    public class ZoomAreaPopupMenu : Control
    {
        #region Member variables

        private const string PART_ActionList = "PART_ActionList";
        private readonly StockChartX _chartX;
        /// <summary>
        /// This is the collection bound as ItemsSource. It is cleared and refilled but never
        /// replaced, so the ListBox sees every update.
        /// </summary>
        private readonly ObservableCollection<MenuAction> _menuActions;

        private ListBox _actionList;

        #endregion Member variables

        #region Events

        public event EventHandler<EventArgs<ZoomAreaAction>> SelectionChanged;

        #endregion Events

        #region Constructors

        public ZoomAreaPopupMenu(StockChartX chartX)
        {
            _menuActions = new ObservableCollection<MenuAction>();

            _chartX = chartX;
        }

        static ZoomAreaPopupMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ZoomAreaPopupMenu), new FrameworkPropertyMetadata(typeof(ZoomAreaPopupMenu)));
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// If both chart flags are off, the list ends up empty.
        /// </summary>
        internal void PrepareActions()
        {
            _menuActions.Clear();

            if (_chartX.EnableZoomAreaZoom)
            {
                _menuActions.Add(new MenuAction { Action = ZoomAreaAction.Zoom, Name = "Zoom Area"});
            }

            if (_chartX.EnableSectionAreaStatic)
            {
                _menuActions.Add(new MenuAction {Action = ZoomAreaAction.Statistic, Name = "Statistics"});
            }
        }

        #endregion Public methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Direct cast: a part of another type throws InvalidCastException, and a missing part
            // throws the explicit exception below.
            _actionList = (ListBox)GetTemplateChild(PART_ActionList);

            if (_actionList == null)
                throw new NullReferenceException("PART_ActionList is a null reference.");

            _actionList.SelectionChanged += OnSelectionChanged;

            _actionList.ItemsSource = _menuActions;

            IsVisibleChanged += ZoomAreaPopupMenuIsVisibleChanged;
        }

        #region Protect methods

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // Marking mouse-up as handled keeps the click from bubbling to elements beneath the
            // popup.
            e.Handled = true;
            base.OnMouseUp(e);
        }

        #endregion Protect methods

        #region Private methods

        private void ZoomAreaPopupMenuIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Visibility == Visibility.Collapsed)
            {
                // Resetting to -1 raises the list's SelectionChanged with no selected item, which
                // OnSelectionChanged ignores.
                _actionList.SelectedIndex = -1;
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var action = _actionList.SelectedItem as MenuAction;

            if (action == null)
                return;

            if (SelectionChanged != null)
                SelectionChanged(this, new EventArgs<ZoomAreaAction>(action.Action));
        }

        #endregion Private methods

        /// <summary>
        /// Pairs the action reported to listeners with the text shown in the list.
        /// </summary>
        internal class MenuAction
        {
            public ZoomAreaAction Action { get; set; }
            public string Name { get; set; }
        }
    }
}
