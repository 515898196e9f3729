/*
 * Hosts a WPF panel, shown inside a Windows Forms form, for managing the chart's saved templates:
 * it lists them with their Ctrl shortcuts, applies, removes and renames them, and sets the default
 * template and each template's shortcut. Saved changes go through Chart, either by its template
 * calls (ApplyTemplateInChart, RemoveTemplate, RenameTemplate) or by editing Chart.UserSettings
 * and then calling SaveUserSettings. After a change, InitializeControls rebuilds both combo boxes
 * and the list from the chart, and SetSelectedItem restores the selection by name because the
 * rebuilt rows are new objects. The name box commits a rename on losing focus or on Enter, and
 * _isFocused stops those paths from running again while a rename is still in progress. Template
 * names are matched case-insensitively everywhere except in the shortcut combo handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using JalvaDor.Controls;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.Templates;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for TemplateConfigControl.xaml
    /// </summary>
    public partial class TemplateConfigControl : UserControl, IInteropWindow
    {
        /// <summary>
        /// Host form of this panel; OK, Cancel, Close and Escape all call Close on it, so it must
        /// be assigned before any of them runs.
        /// </summary>
        private System.Windows.Forms.Form _mainWindow;

        /// <summary>
        /// Header and direction of the last sort; GridViewColumnHeaderClickedHandler reads both to
        /// decide whether a click toggles the direction or starts over at ascending.
        /// </summary>
        private GridViewColumnHeader _lastHeaderClicked;

        private StockChartX _chart;
        private StockChartX Chart
        {
            get { return _chart; }
            set { _chart = value; }
        }

        /// <summary>
        /// A default-constructed ListSortDirection is its zero value, Ascending.
        /// </summary>
        private System.ComponentModel.ListSortDirection _lastDirection = new System.ComponentModel.ListSortDirection();
        /// <summary>
        /// Re-entrancy guard for the rename paths: it is set while UpdateTemplateName runs, because
        /// its message box and the Focus call can raise focus events that would start a second
        /// rename.
        /// </summary>
        private bool _focused;
        private bool _isFocused
        {
            get { return _focused; }
            set { _focused = value; }
        }

        public System.Windows.Forms.Form MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        public string Title
        {
            get { return CultureResource.TEMPLATE_CONFIG_TITLE; }
        }

        /// <summary>
        /// Same as the chart-only constructor, then selects newTemplateName in the list once the
        /// list has been filled.
        /// </summary>
        public TemplateConfigControl(StockChartX chart, string newTemplateName)
        {
            InitializeComponent();
            Chart = chart;
            DataContext = this;
            InitializeControls();
            SetSelectedItem(newTemplateName);
        }

        public TemplateConfigControl(StockChartX chart)
        {
            InitializeComponent();
            Chart = chart;
            DataContext = this;
            InitializeControls();
        }

        /// <summary>
        /// Chart stays null here, so InitializeControls returns at once and no combo or list is
        /// filled.
        /// </summary>
        public TemplateConfigControl()
        {
            InitializeComponent();
            InitializeControls();
        }

        #region Event Handlers
        private void ListViewItem_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ApplyTemplateInChart();
        }

        /// <summary>
        /// Selection keys move by exactly one row, PageUp and PageDown included. Tab, Alt and
        /// System keys go to the base handler and Enter applies the template, all without marking
        /// the event handled; every other key, including Up or Down at either end of the list,
        /// reaches the last line and is swallowed. With no selection nothing is handled at all.
        /// </summary>
        private void ListViewItem_OnKeyPressGrid(object sender, KeyEventArgs e) 
        {
            int selIndex = listTemplateControl.SelectedIndex;
            if (selIndex < 0) return;
            var key = e.Key;
            switch (key)
            {
                case Key.Tab:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.System:
                    {
                        base.OnKeyDown(e);
                        return;
                    }
                case Key.Enter:
                    {
                        ApplyTemplateInChart();
                        return;
                    }
                case Key.Up:
                case Key.PageUp:
                    {
                        // At the first row the break falls through to e.Handled, so the key is
                        // consumed without moving.
                        if (selIndex <= 0) break;
                        selIndex--;
                        listTemplateControl.SelectedIndex = selIndex;
                        listTemplateControl.ScrollIntoView(listTemplateControl.SelectedItem);
                        return;
                    }
                case Key.Down:
                case Key.PageDown:
                    {
                        // Example: with 3 rows and index 2 selected, 2 >= 2 breaks and Down is
                        // consumed without moving.
                        if (selIndex >= listTemplateControl.Items.Count - 1) break;
                        selIndex++;
                        listTemplateControl.SelectedIndex = selIndex;
                        listTemplateControl.ScrollIntoView(listTemplateControl.SelectedItem);
                        return;
                    }
            }
            e.Handled = true;
        } 
        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds every control from the chart; called at construction, after a removal and after
        /// a rename. Clearing the name box leaves it empty until a list selection refills it.
        /// </summary>
        private void InitializeControls()
        {
            if (this.Chart == null) return;
            SetComboTemplateDefaultValues();
            SetComboShortcutValues();
            txtTemplateName.Text = string.Empty;
            LoadGridList(System.ComponentModel.ListSortDirection.Ascending, true);
        }

        /// <summary>
        /// Fills the default-template combo with a None entry followed by the template names in
        /// sorted order, then selects the stored default. The combo is disabled when the chart has
        /// no templates.
        /// </summary>
        private void SetComboTemplateDefaultValues()
        {
            var templates = Chart.GetTemplates();

            var hasTemplates = templates.Count > 0;
            cmbTemplateDefault.IsEnabled = hasTemplates;

            cmbTemplateDefault.Items.Clear();
            // Read before None is selected below: that selection saves an empty default.
            var templateDefaultName = Chart.UserSettings.NameTemplateDefault;

            var listEmpty = new ListOfTemplates
            {
                Name = CultureResource.NONE,
                ShortCut = JalvaDor.Template.ShortCutEnum.None
            };

            cmbTemplateDefault.Items.Add(listEmpty);
            cmbTemplateDefault.SelectedValue = listEmpty;

            if (!hasTemplates) return;

            // OrderBy uses the default string comparer, so this order can differ from the list,
            // which keeps GetTemplates order when sorted by name.
            var order = templates.OrderBy(x => x);

            foreach (var t in order)
            {
                var list = new ListOfTemplates
                {
                    Name = t
                };
                cmbTemplateDefault.Items.Add(list);

                // Case-insensitive match, so a stored default of "trend" selects the entry
                // "Trend".
                if (string.Equals(list.Name, templateDefaultName, StringComparison.InvariantCultureIgnoreCase))
                    cmbTemplateDefault.SelectedValue = list;
            }

        }

        /// <summary>
        /// The shortcut combo always holds eleven entries: None first, then Ctrl_1 to Ctrl_9 and
        /// Ctrl_0, each labelled with the template currently bound to it, if any.
        /// </summary>
        private void SetComboShortcutValues()
        {
            cmbTemplateShortCut.Items.Clear();
            
            var listEmpty = new ListOfTemplates
            {
                Name = CultureResource.NONE,
                ShortCut = JalvaDor.Template.ShortCutEnum.None
            };
            cmbTemplateShortCut.Items.Add(listEmpty);
            cmbTemplateShortCut.SelectedValue = listEmpty;

            var list = GetShortCutList();

            foreach (Template t in list)
            {
                cmbTemplateShortCut.Items.Add(new ListOfTemplates
                    {
                        Name = t.Name,
                        ShortCut = t.ShortCut,
                        ShortCutName = JalvaDor.Templates.Util.GetCommandNameFormatted(t.ShortCut)
                    });
            }
        }

        /// <summary>
        /// The order of these calls is the order shown in the shortcut combo, with Ctrl_0 last.
        /// </summary>
        private List<Template> GetShortCutList()
        {
            var result = new List<Template>();
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_1));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_2));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_3));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_4));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_5));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_6));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_7));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_8));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_9));
            result.Add(GetTemplate(JalvaDor.Template.ShortCutEnum.Ctrl_0));
            return result;
        }

        /// <summary>
        /// Builds a Template for one shortcut and takes its Name from the first UserSettings entry
        /// bound to that shortcut; when no entry matches, Name keeps the value a new Template
        /// starts with.
        /// </summary>
        private Template GetTemplate(Template.ShortCutEnum shortCutEnum)
        {
            var result = new Template();
            result.ShortCut = shortCutEnum;
            foreach (var ts in Chart.UserSettings.TemplateShortCut)
            {
                if (shortCutEnum != ts.ShortCut) continue;
                result.Name = ts.Name;
                break;
            }

            return result;
        }

        /// <summary>
        /// Passing null makes the name guard in SaveTemplateDefault skip only when the stored
        /// default is also null, so OK normally writes the combo's current choice.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SaveTemplateDefault(null);
            MainWindow.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.Close();
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            Chart.OpenHelp(HelpConstants.sChartHelpTemplates,0);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.Close();
        }

        /// <summary>
        /// Stores the combo's selection as the default template, writing None as an empty string,
        /// and saves settings. It returns early when changedTemplateName already equals the stored
        /// default case-insensitively, so reselecting the current default does not write the
        /// settings again.
        /// </summary>
        private void SaveTemplateDefault(string changedTemplateName)
        {
            if (cmbTemplateDefault.SelectedValue == null) return;
            if (!(cmbTemplateDefault.SelectedValue is ListOfTemplates)) return;
            var name = (cmbTemplateDefault.SelectedValue as ListOfTemplates).Name;

            if (string.Equals(changedTemplateName,
                              Chart.UserSettings.NameTemplateDefault,
                              StringComparison.InvariantCultureIgnoreCase))
                return;

            Chart.UserSettings.NameTemplateDefault = string.Equals(name,
                                                            CultureResource.NONE,
                                                            StringComparison.InvariantCultureIgnoreCase)
                                                         ? string.Empty
                                                         : name;
            Chart.SaveUserSettings();
        }

        private void btnApplyToChart_Click(object sender, RoutedEventArgs e)
        {
            ApplyTemplateInChart();
        }

        /// <summary>
        /// Applies the selected row's template by name; this is shared by the Apply button, a
        /// double-click and Enter in the list.
        /// </summary>
        private void ApplyTemplateInChart()
        {
            if (listTemplateControl.SelectedIndex < 0) return;

            var template = listTemplateControl.SelectedValue as ListOfTemplates;
            if (template == null) return;

            Chart.ApplyTemplateInChart(template.Name);
        }

        /// <summary>
        /// Removes the selected template after a Yes answer, then rebuilds everything.
        /// </summary>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            if (listTemplateControl.SelectedIndex < 0) return;

            var template = listTemplateControl.SelectedValue as ListOfTemplates;
            if (template == null) return;

            var name = template.Name;

            var result = MessageBox.Show(CultureResource.TEMPLATE_CONFIG_DELETE_TEXT + name, CultureResource.TEMPLATE_CONFIG_DELETE_TITLE, MessageBoxButton.YesNo);

            if (result != MessageBoxResult.Yes) return;

            Chart.RemoveTemplate(name);
            // LoadGridList returns early when no templates remain and leaves ItemsSource as it
            // was, so the last row would stay visible; clearing ItemsSource here empties the list
            // first.
            if (listTemplateControl.Items.Count <= 1)
                listTemplateControl.ItemsSource = null;

            InitializeControls();

        }

        /// <summary>
        /// Builds one row per template, with its shortcut taken from the first UserSettings entry
        /// whose name matches case-insensitively; templates without one get an empty ShortCutName
        /// and ShortCut None. When orderByName is true the rows keep GetTemplates order; otherwise
        /// they are sorted by ShortCutName. Descending simply reverses the result. An empty
        /// template set returns before anything is changed.
        /// </summary>
        private void LoadGridList(System.ComponentModel.ListSortDirection sortDirection, bool orderByName)
        {
            var genericList = new List<ListOfTemplates>();
            var templates = Chart.GetTemplates();

            if (templates.Count <= 0)
                return;

            // try to get selected template
            var tSel = listTemplateControl.SelectedItem;

            foreach (string tName in templates)
            {
                var tShortCut = string.Empty;
                var sc = JalvaDor.Template.ShortCutEnum.None;
                foreach (var t in Chart.UserSettings.TemplateShortCut)
                {
                    if (String.Equals(tName, t.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        tShortCut = JalvaDor.Templates.Util.GetCommandNameFormatted(t.ShortCut);
                        sc = t.ShortCut;
                        break;
                    }
                }
                genericList.Add(new ListOfTemplates()
                {
                    Name = tName,
                    ShortCutName = tShortCut,
                    ShortCut = sc
                });

            }

            // Example: rows "A" with no shortcut, "B" with Ctrl_2 and "C" with Ctrl_1 sort as A,
            // C, B, because the empty ShortCutName sorts first; Descending then gives B, C, A.
            if (!orderByName)
            {
                var listSorted = new List<ListOfTemplates>();
                foreach (var nl in genericList.OrderBy(x => x.ShortCutName))
                {
                    listSorted.Add(nl);
                }

                genericList.Clear();
                genericList.AddRange(listSorted);
            }

            if (sortDirection == System.ComponentModel.ListSortDirection.Descending)
                genericList.Reverse();

            // Replacing ItemsSource creates new row objects, so the earlier selection is restored
            // by name from tSel, captured before the swap.
            listTemplateControl.ItemsSource = genericList;

            // select item
            var selected = tSel as ListOfTemplates;
            if (selected != null)
                SetSelectedItem(selected.Name);
        }

        /// <summary>
        /// Fires for user picks and for the rebuilds done in SetComboTemplateDefaultValues, so each
        /// rebuild can also write the default.
        /// </summary>
        private void cmbTemplateDefault_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object templateName = null;
            if (e.AddedItems != null)
            {
                if(e.AddedItems.Count > 0)
                    if(e.AddedItems[0] is ListOfTemplates)
                        templateName = (e.AddedItems[0] as ListOfTemplates).Name;
            }

            SaveTemplateDefault(templateName as string);
        }

        /// <summary>
        /// Enables the edit controls only while a row is selected, then copies its name into the
        /// text box and selects the shortcut combo entry with the same ShortCut. A template without
        /// a shortcut matches the None entry, the only entry whose ShortCut is None.
        /// </summary>
        private void listTemplateControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            var templateSelected = listTemplateControl.SelectedIndex >= 0;

            btnApplyToChart.IsEnabled = templateSelected;

            btnRemove.IsEnabled = templateSelected;

            txtTemplateName.IsEnabled = templateSelected;

            cmbTemplateShortCut.IsEnabled = templateSelected;

            if (!templateSelected) return;

            var le = listTemplateControl.SelectedValue as ListOfTemplates;
            if (le == null) return;

            txtTemplateName.Text = le.Name;
            foreach (var o in cmbTemplateShortCut.Items)
            {
                if (!(o is ListOfTemplates)) continue;
                var independent = o as ListOfTemplates;
                if (independent.ShortCut != le.ShortCut) continue;
                cmbTemplateShortCut.SelectedValue = independent;
                break;
            }
        }

        /// <summary>
        /// Checks each typed piece of text against the current text using the non-final mode of
        /// IsValidValue; rejected input beeps, and marking the event handled keeps it out of the
        /// box.
        /// </summary>
        private void txtTemplateName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var valid = JalvaDor.Templates.Util.IsValidValue(e.Text, txtTemplateName.Text, false);

            if (!valid)
            {
                SystemSounds.Beep.Play();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Commits a rename when the name box loses focus. Marking a PreviewLostKeyboardFocus event
        /// handled cancels the focus change in WPF, so an invalid, blank or duplicate name keeps
        /// the caret in the box, after the text is reset to the selected template's name.
        /// </summary>
        private void txtTemplateName_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var prevTemplateName = txtTemplateName != null ? txtTemplateName.Text : string.Empty;

            // While _isFocused is set, a rename is already running, so this nested focus change is
            // cancelled without any further checks.
            if (txtTemplateName == null || _isFocused)
            {
                e.Handled = true;
                return;
            }

            // The previous and current values passed here are the same text, checked with the
            // final-validation flag.
            if (!Templates.Util.IsValidValue(prevTemplateName, txtTemplateName.Text, true))
            {
                if (listTemplateControl.SelectedIndex >= 0 && listTemplateControl.SelectedValue is ListOfTemplates)
                    txtTemplateName.Text = (listTemplateControl.SelectedValue as ListOfTemplates).Name;
                e.Handled = true;
                return;
            }

            _isFocused = true;

            if (!UpdateTemplateName())
            {
                e.Handled = true;
                if (listTemplateControl.SelectedIndex >= 0 && listTemplateControl.SelectedValue is ListOfTemplates)
                    txtTemplateName.Text = (listTemplateControl.SelectedValue as ListOfTemplates).Name;
                txtTemplateName.Focus();
                txtTemplateName.SelectAll();
            }

            // Cleared on every path past the guard, so the next focus change is checked again.
            _isFocused = false;
        }

        /// <summary>
        /// Renames the selected template to the text in the box and carries the new name into the
        /// default-template setting and every shortcut entry. It returns false for a blank name or
        /// a name the chart already has, and true when the rename succeeds or the name is
        /// unchanged. Because the unchanged check ignores case, editing "Trend" to "TREND" returns
        /// true without renaming.
        /// </summary>
        private bool UpdateTemplateName()
        {
            var prevName = string.Empty;
            var actualName = string.Empty;

            // get prev name
            if (listTemplateControl.SelectedIndex >= 0 && listTemplateControl.SelectedValue is ListOfTemplates)
                prevName = (listTemplateControl.SelectedValue as ListOfTemplates).Name;

            // check if name is null, empty or white space
            if (txtTemplateName.Text.IsNullEmptyOrWhiteSpaces())
                return false;

            // get actual name
            actualName = txtTemplateName.Text;

            // name not changed
            if (string.Equals(prevName, actualName, StringComparison.InvariantCultureIgnoreCase))
                return true;

            // Reached only for a different name; a message box reports the clash and the caller
            // puts the old name back.
            if (Chart.ExistTemplate(actualName))
            {
                MessageBox.Show(CultureResource.TEMPLATE_SAVE_ALERT_CONTAINS_TEXT + actualName + HelpConstants.sChartHelpTemplates + CultureResource.TEMPLATE_SAVE_ALERT_TEXT, CultureResource.TEMPLATE_SAVE_ALERT_TITLE, MessageBoxButton.OK, MessageBoxImage.None);
                return false;
            }

            // update name
            Chart.RenameTemplate(prevName, actualName);

            // get actual settings
            Serialization.DataObjects.UserSettings settings = Chart.UserSettings;

            // change default name
            if (string.Equals(prevName, settings.NameTemplateDefault, StringComparison.InvariantCultureIgnoreCase))
                settings.NameTemplateDefault = actualName;

            // change shortcut name
            foreach (
                TemplateShortCut shortCutiterator in
                    settings.TemplateShortCut)
            {
                // Every shortcut entry with the old name is renamed, not only the first one.
                if (string.Equals(prevName,
                                  shortCutiterator.Name,
                                  StringComparison.InvariantCultureIgnoreCase))
                {
                    shortCutiterator.Name = actualName;
                }
            }

            // save changes
            Chart.SaveUserSettings();

            // reload combos and list
            InitializeControls();
            // InitializeControls rebuilds the list with new row objects, so the renamed row has to
            // be selected again by its new name.
            SetSelectedItem(actualName);

            return true;
        }

        /// <summary>
        /// Selects the first row whose name matches case-insensitively; blank names and names with
        /// no row leave the selection as it is.
        /// </summary>
        private void SetSelectedItem(string templateName)
        {
            if (templateName.IsNullEmptyOrWhiteSpaces()) return;

            foreach (var l in listTemplateControl.Items)
            {
                if (!(l is ListOfTemplates)) continue;
                var lt = (ListOfTemplates)l;
                if (!String.Equals(templateName, lt.Name, StringComparison.InvariantCultureIgnoreCase))
                    continue;
                var indexToSelect = listTemplateControl.Items.IndexOf(lt);
                if (indexToSelect < 0) continue;
                listTemplateControl.SelectedIndex = indexToSelect;
                break;
            }
        }

        /// <summary>
        /// Commits a new shortcut for the selected template when the shortcut combo loses focus.
        /// Example: "A" has Ctrl_1 and "B" has Ctrl_2, and the user picks Ctrl_2 for A. Both old
        /// entries are removed and A/Ctrl_2 is added. B's row is cleared, A's row gets Ctrl_2, the
        /// Ctrl_1 combo entry loses A's name and the Ctrl_2 entry is relabelled "A".
        /// </summary>
        private void cmbTemplateShortCut_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!(cmbTemplateShortCut.SelectedItem is ListOfTemplates)) return;
            if (!(listTemplateControl.SelectedItem is ListOfTemplates)) return;

            var cvs = new
            {
                selectedItem = cmbTemplateShortCut.SelectedItem as ListOfTemplates,
                selectedItemList = listTemplateControl.SelectedItem as ListOfTemplates
            };

            // Picking the shortcut the template already has changes nothing.
            if(cvs.selectedItem.ShortCut == cvs.selectedItemList.ShortCut) return;

            // delete old values: the template's own shortcut and any template using the new shortcut
            var listTmp = Chart.UserSettings.TemplateShortCut.Where
                                                                  (
                                                                    x => string.Equals(x.Name, cvs.selectedItemList.Name) ||
                                                                         x.ShortCut == cvs.selectedItem.ShortCut
                                                                  );
            // The matches are copied before any removal, so the collection is not changed while
            // the Where query is still reading it. The name test here is ordinal, so it is
            // case-sensitive.
            var list = new List<TemplateShortCut>();
            list.AddRange(listTmp);

            var etorList = list.GetEnumerator();

            while (etorList.MoveNext())
            {
                var item = etorList.Current;
                Chart.UserSettings.TemplateShortCut.Remove(item);
            }

            // add new value
            Chart.UserSettings.TemplateShortCut.Add(new TemplateShortCut()
                                                        {
                                                            Name = cvs.selectedItemList.Name,
                                                            ShortCut = cvs.selectedItem.ShortCut
                                                        });

            // save to file
            Chart.SaveUserSettings();

            // modify item in list to apply change
            var etorListTemplate = ((System.Collections.IEnumerable)listTemplateControl.Items).GetEnumerator();
            while (etorListTemplate.MoveNext())
            {
                var item = etorListTemplate.Current;
                if (!(item is ListOfTemplates)) continue;
                var lt = item as ListOfTemplates;
                // Reference comparison: every row except the selected one that holds the new
                // shortcut is cleared, because one shortcut can belong to only one template.
                if (cvs.selectedItemList == item) continue;
                if (lt.ShortCut != cvs.selectedItem.ShortCut) continue;
                lt.ShortCut = JalvaDor.Template.ShortCutEnum.None;
                lt.ShortCutName = string.Empty;
            }

            cvs.selectedItemList.ShortCut = cvs.selectedItem.ShortCut;
            cvs.selectedItemList.ShortCutName = cvs.selectedItem.ShortCutName;

            // Redraws the list so the changed ShortCutName values show, since the rows cannot
            // notify the view themselves.
            listTemplateControl.Items.Refresh();

            // modify for empty item
            var etor = ((System.Collections.IEnumerable)cmbTemplateShortCut.Items).GetEnumerator();
            while (etor.MoveNext())
            {
                var item = etor.Current;
                if (!(item is ListOfTemplates)) continue;
                var lt = item as ListOfTemplates;
                if (lt.ShortCut == JalvaDor.Template.ShortCutEnum.None) continue;
                if (lt == cvs.selectedItem) continue;
                if (!string.Equals(lt.Name, cvs.selectedItemList.Name)) continue;
                lt.Name = string.Empty;
            }

            // Choosing None still stores an entry with ShortCut None above, but no combo label is
            // set, because the None entry keeps its own text.
            if (cvs.selectedItemList.ShortCut != JalvaDor.Template.ShortCutEnum.None)
                cvs.selectedItem.Name = cvs.selectedItemList.Name;

            cmbTemplateShortCut.Items.Refresh();
        }

        /// <summary>
        /// Sorts the list when a column header is clicked: a new header starts ascending, and the
        /// same header again toggles the direction. Only the header whose text equals the
        /// name-column resource keeps the name order; any other header sorts by shortcut. Padding
        /// headers, the empty area past the last column, are ignored.
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender,
                                                        RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            System.ComponentModel.ListSortDirection direction;

            if (headerClicked is GridViewColumnHeader)
            {
                if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                {
                    if (headerClicked != _lastHeaderClicked)
                    {
                        direction = System.ComponentModel.ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (_lastDirection == System.ComponentModel.ListSortDirection.Ascending)
                        {
                            direction = System.ComponentModel.ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = System.ComponentModel.ListSortDirection.Ascending;
                        }
                    }

                    // Example: clicking the name header twice loads ascending and then descending
                    // name order.
                    string header = (headerClicked.Column.Header as string);
                    LoadGridList(direction, CultureResource.TEMPLATE_CONFIG_NAME_HEADER_GRID.Equals(header));

                    _lastHeaderClicked = headerClicked;
                    _lastDirection = direction;
                }
            }
        }

        /// <summary>
        /// Right clicks are swallowed before they reach the list, so they never change the
        /// selection.
        /// </summary>
        private void listTemplateControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Escape closes the host form. Enter runs the same rename commit as losing focus,
        /// restoring the old name and keeping focus in the box when the commit fails; all other
        /// keys are ignored.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;
            if (key == Key.Escape)
            {
                MainWindow.Close();
                return;
            }

            if (key != Key.Enter) return;

            var nameTemplateObj = txtTemplateName.Text;

            // Enter pressed during a running rename, for example from its message box, is ignored.
            if (_isFocused) return;

            if (!Templates.Util.IsValidValue(nameTemplateObj, txtTemplateName.Text, true))
            {
                if (listTemplateControl.SelectedIndex >= 0 && listTemplateControl.SelectedValue is ListOfTemplates)
                    txtTemplateName.Text = (listTemplateControl.SelectedValue as ListOfTemplates).Name;
                return;
            }

            _isFocused = true;

            if (!UpdateTemplateName())
            {
                if (listTemplateControl.SelectedIndex >= 0 && listTemplateControl.SelectedValue is ListOfTemplates)
                    txtTemplateName.Text = (listTemplateControl.SelectedValue as ListOfTemplates).Name;
                txtTemplateName.Focus();
                txtTemplateName.SelectAll();
            }

            _isFocused = false;
        }

        #endregion

        /// <summary>
        /// Row model shared by the list and both combo boxes. It is a plain class without change
        /// notifications, which is why the shortcut handler calls Items.Refresh after editing rows.
        /// </summary>
        private sealed class ListOfTemplates
        {
            private string _name;
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public string FormattedName
            {
                get { return Templates.Util.ApplyFormat(Name); }
            }

            /// <summary>
            /// Joins ShortCutName, the text from InternalUtils.Ⴃ and FormattedName; the middle text
            /// is left out when either name is null.
            /// </summary>
            public string FormattedShortCutName
            {
                get
                {
                    return ShortCutName +
                           (FormattedName == null || ShortCutName == null
                                ? string.Empty
                                : InternalUtils.Ⴃ('£', null, 7, 1637810557)) +
                           FormattedName;
                }
            }

            private Template.ShortCutEnum _shortCut;
            public Template.ShortCutEnum ShortCut
            {
                get { return _shortCut; }
                set { _shortCut = value; }
            }

            private string _shortCutName;
            public string ShortCutName
            {
                get { return _shortCutName; }
                set { _shortCutName = value; }
            }
        }
    }
}
