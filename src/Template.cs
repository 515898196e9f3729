/*
 * Links chart templates to Ctrl+digit shortcuts kept in Chart.UserSettings.TemplateShortCut,
 * builds menu items for them and applies a template to the chart by shortcut. GetListShortCut is
 * the shared source: menu building, key handling and command execution all call it, so each call
 * first drops entries whose template no longer exists and saves the settings. Menu items get one
 * routed command each, whose gesture display text is matched back to a template when the command
 * runs. A Ctrl+digit key press is turned into the same lookup and ends in
 * Chart.ApplyTemplateInChart.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.Framework.Extensions;
using JalvaDor.Serialization;
using JalvaDor.Serialization.DataObjects;
using JalvaDor.Templates;

namespace JalvaDor
{
    public partial class Template : ISerializer<TemplateShortCut>
    {
        /// <summary>
        /// Set only by the StockChartX constructor; everything that reaches GetListShortCut or
        /// ApplyTemplateInChart needs an instance built that way.
        /// </summary>
        private StockChartX Chart { get; set; }
        public string Name
        {
            get => name; set => name = value;
        }
        private string name;
        public ShortCutEnum ShortCut
        {
            get => shortCut; set => shortCut = value;
        }
        private ShortCutEnum shortCut;

        public Template()
        {

        }

        public Template(StockChartX chart)
        {
            Chart = chart;
        }

        public Template(string name, ShortCutEnum shortCut)
        {
            Name = name;
            ShortCut = shortCut;
        }

        /// <summary>
        /// A null source leaves Name and ShortCut unchanged.
        /// </summary>
        public void Deserialize(TemplateShortCut source)
        {
            if(source == null) return;

            Name = source.Name;
            ShortCut = source.ShortCut;
        }

        /// <summary>
        /// Adds a main-menu item and a context-menu item for each stored shortcut whose template
        /// name is in listTemplates, comparing case-insensitively. Note that the caller's
        /// listTemplates is upper-cased in place, but only when at least one stored shortcut
        /// exists.
        /// </summary>
        public bool GetChartTemplateNamesForMenu(StockChartX chart, List<string> listTemplates, ItemCollection menuItems, ItemCollection contextTemplateMenuItems, MouseButtonEventHandler rightClick)
        {
            object name;
            var found = false;
            var listShortCut = GetListShortCut();
            foreach (var item in listShortCut)
            {
                var shortCutEnum = item.ShortCut;
                for (var i = 0; i < listTemplates.Count; i++)
                {
                    listTemplates[i] = listTemplates[i].ToUpper();
                }

                // Templates without a shortcut get no menu entry.
                if (shortCutEnum == ShortCutEnum.None)
                {
                    continue;
                }

                if (!listTemplates.Contains(item.Name.ToUpper()))
                {
                    continue;
                }

                // The formatted shortcut name becomes the command text and the gesture display
                // string, which TemplateShortcutCommand later reads back to find the template.
                name = Util.GetCommandNameFormatted(shortCutEnum);
                var arg = Util.ApplyFormat(item.Name);
                MenuItem menuItem = new MenuItem { Header = arg };
                MenuItem contextMenuItem = new MenuItem { Header = arg };
                menuItem.Tag = arg;
                contextMenuItem.Tag = arg;
                menuItem.PreviewMouseRightButtonUp += rightClick;
                contextMenuItem.PreviewMouseRightButtonUp += rightClick;
                string template = CultureResource.COMMAND_TEMPLATE_TOOLTIP_APPLY;
                contextMenuItem.ToolTip = template;
                SetCommands(chart, menuItem, arg, (string)name, GetShortCutKey(shortCutEnum));
                SetCommands(chart, contextMenuItem, arg, (string)name, GetShortCutKey(shortCutEnum));
                // Converts the header to a plain string and gives both items the same text.
                if (contextMenuItem.Header != null)
                {
                    name = contextMenuItem.Header.ToString();
                    contextMenuItem.Header = (string)name;
                    menuItem.Header = (string)name;
                }

                contextTemplateMenuItems.Add(contextMenuItem);
                menuItems.Add(menuItem);
                found = true;
            }

            // The separator follows the shortcut entries only when at least one was added.
            if (found)
            {
                menuItems.Add(new Separator());
                contextTemplateMenuItems.Add(new Separator());
            }

            // Reports whether any template names were passed in, not whether any menu item was
            // created.
            return listTemplates.Count > 0;
        }

        /// <summary>
        /// Maps Ctrl_0..Ctrl_9 to the top-row digit keys; None and any other value give Key.None.
        /// </summary>
        public Key GetShortCutKey(ShortCutEnum shortCutEnum)
        {
            switch (shortCutEnum)
            {
                case ShortCutEnum.Ctrl_1:
                    return Key.D1;
                case ShortCutEnum.Ctrl_2:
                    return Key.D2;
                case ShortCutEnum.Ctrl_3:
                    return Key.D3;
                case ShortCutEnum.Ctrl_4:
                    return Key.D4;
                case ShortCutEnum.Ctrl_5:
                    return Key.D5;
                case ShortCutEnum.Ctrl_6:
                    return Key.D6;
                case ShortCutEnum.Ctrl_7:
                    return Key.D7;
                case ShortCutEnum.Ctrl_8:
                    return Key.D8;
                case ShortCutEnum.Ctrl_9:
                    return Key.D9;
                case ShortCutEnum.Ctrl_0:
                    return Key.D0;
                default:
                    return Key.None;
            }
        }

        /// <summary>
        /// Each menu item gets its own command instance and its own binding, and the chart travels
        /// as the command parameter.
        /// </summary>
        public void SetCommands(StockChartX chart, MenuItem menuItem, string templateName, string nameCommand, Key key)
        {
            menuItem.Command = CreateTemplateCommand(templateName, nameCommand, key);
            menuItem.CommandBindings.Add(new CommandBinding(menuItem.Command, TemplateShortcutCommand, CanExecuteTemplateCommand));
            menuItem.CommandParameter = chart;
        }

        /// <summary>
        /// The gesture always uses the Control modifier, so Ctrl_3 becomes Ctrl+D3 shown with the
        /// formatted nameCommand text.
        /// </summary>
        public RoutedUICommand CreateTemplateCommand(string name, string nameCommand, Key key)
        {
            var inputGestures = new InputGestureCollection();
            inputGestures.Add(new KeyGesture(key, ModifierKeys.Control, nameCommand));
            return new RoutedUICommand(nameCommand, name, typeof(Template), inputGestures);
        }

        /// <summary>
        /// Returns true for any Ctrl+digit press, even when no template holds that shortcut and
        /// only the alert is shown.
        /// </summary>
        public bool ChartTemplateKeyDown(KeyEventArgs e)
        {
            // Requires Control alone; Ctrl+Shift+1, for example, is ignored.
            if (e.KeyboardDevice.Modifiers != ModifierKeys.Control)
            {
                return false;
            }

            var keyPressed = e.Key;
            switch (keyPressed)
            {
                case Key.D0:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_0);
                    break;
                case Key.D1:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_1);
                    break;
                case Key.D2:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_2);
                    break;
                case Key.D3:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_3);
                    break;
                case Key.D4:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_4);
                    break;
                case Key.D5:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_5);
                    break;
                case Key.D6:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_6);
                    break;
                case Key.D7:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_7);
                    break;
                case Key.D8:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_8);
                    break;
                case Key.D9:
                    ApplyTemplateByShortCut(ShortCutEnum.Ctrl_9);
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns stored shortcuts whose templates still exist, ordered by the enum's declared
        /// name order.
        /// </summary>
        public List<Template> GetListShortCut()
        {
            List<Template> listShortCut = new List<Template>();
            // Without user settings nothing is pruned or saved.
            if (Chart.UserSettings == null) return listShortCut;

            var listSerialized = new List<TemplateShortCut>();
            foreach (var item in Chart.UserSettings.TemplateShortCut)
            {
                // Missing templates are gathered first and removed after the loop, because
                // removing while enumerating the same collection would throw.
                if (Chart.ExistTemplate(item.Name) == false)
                {
                    listSerialized.Add(item);
                    continue;
                }

                listShortCut.Add(new Template(item.Name, item.ShortCut));
            }

            foreach (var item in listSerialized)
            {
                Chart.UserSettings.TemplateShortCut.Remove(item);
            }

            // Settings are saved on every call, even when nothing was removed.
            Chart.SaveUserSettings();

            var listShortCut2 = new List<Template>();
            // Walking the enum names sorts the result. Example: stored [B:Ctrl_2, A:Ctrl_1] yields
            // [A, B] if Ctrl_1 is declared before Ctrl_2.
            var listString = Enum.GetNames(typeof(ShortCutEnum));

            for (var i = 0; i < listString.Length; i++)
            {
                var element = listString[i];
                // FindIndex returns the first match only, so when two templates share one
                // shortcut, only the earlier one is kept.
                var index = listShortCut.FindIndex((Template a) => a.ShortCut.ToString() == element);
                if (index < 0)
                {
                    continue;
                }

                listShortCut2.Add(listShortCut[index]);
            }

            return listShortCut2;
        }

        /// <summary>
        /// Fills the given object if one is passed, else a new one, and returns it.
        /// </summary>
        public TemplateShortCut Serialize(TemplateShortCut serialized = null)
        {
            if (serialized == null)
            {
                serialized = new TemplateShortCut();
            }

            serialized.Name = Name;
            serialized.ShortCut = ShortCut;
            return serialized;
        }

        /// <summary>
        /// The command is always enabled, and marking it handled stops the query going further up
        /// the tree.
        /// </summary>
        private void CanExecuteTemplateCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void TemplateShortcutCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The menu item's gesture text carries the formatted shortcut name given in
            // CreateTemplateCommand, not the template name.
            var templateName = (sender as MenuItem)?.InputGestureText;
            if (string.IsNullOrWhiteSpace(templateName))
            {
                return;
            }

            // Matches by formatted shortcut against the current pruned list, so a template deleted
            // since the menu was built is not applied.
            var template = GetTemplateByFormattedShortCut(templateName);
            if (template == null)
            {
                return;
            }

            ApplyTemplateInChart(template.Name);
        }

        private void ApplyTemplateByShortCut(ShortCutEnum shortCut)
        {
            var template = GetTemplateByShortCut(shortCut);
            if (template is Template template2)
            {
                ApplyTemplateInChart(template2.Name);
                return;
            }

            // Shown when no existing template holds the pressed shortcut.
            MessageBox.Show(CultureResource.TEMPLATE_NOTEXIST_ALERT_TEXT, CultureResource.TEMPLATE_NOTEXIST_ALERT_TITLE, MessageBoxButton.OK);
        }

        private void ApplyTemplateInChart(string templateName)
        {
            Chart.ApplyTemplateInChart(templateName);
        }

        private Template GetTemplateByShortCut(ShortCutEnum shortCut)
        {
            var listShortCut = GetListShortCut();
            foreach (var item in listShortCut)
            {
                if (item.ShortCut != shortCut)
                {
                    continue;
                }

                return item;
            }

            return null;
        }

        /// <summary>
        /// Reverses Util.GetCommandNameFormatted by formatting each stored shortcut and comparing
        /// exact strings; the first match wins.
        /// </summary>
        private Template GetTemplateByFormattedShortCut(string formattedShortCut)
        {
            var listShortCut = GetListShortCut();
            foreach (var item in listShortCut)
            {
                if (Util.GetCommandNameFormatted(item.ShortCut) != formattedShortCut)
                {
                    continue;
                }

                return item;
            }

            return null;
        }
    }
}
