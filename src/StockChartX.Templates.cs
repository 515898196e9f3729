using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using JalvaDor.Serialization;
using DO = JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
    /// <summary>
    /// The chart's saved form (<see cref="DO.Chart"/>), its templates and the user's settings: a
    /// template is the saved form in a file of its name in the templates folder, and applying one
    /// puts the properties that templates keep (<see cref="ChartTemplateAttribute"/>) onto the chart.
    /// </summary>
    public partial class StockChartX : ISerializer<DO.Chart>
    {
        private const string TemplateExtension = ".xml";
        private const string UserSettingsFile = "UserSettings.xml";

        private static XmlSerializer _chartSerializer;
        private Template _template;
        private bool _defaultTemplateApplied;
        private string _settingsFolder;
        private DO.UserSettings _userSettings;

        /// <summary>
        /// The folder of the user's settings (UserSettings.xml) and, in its Templates folder, of
        /// the templates; the user's application data folder unless the host sets another.
        /// </summary>
        public string SettingsFolder
        {
            get { return _settingsFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JalvaDor", "StockChartX"); }
            set
            {
                _settingsFolder = value;
                _userSettings = null;
            }
        }

        public string TemplatesFolder
        {
            get { return Path.Combine(SettingsFolder, "Templates"); }
        }

        /// <summary>
        /// The user's settings, read from the settings folder the first time (new ones when there
        /// are none); <see cref="SaveUserSettings"/> writes them back. Read or written, their
        /// display options go on to <see cref="GeneralConfig"/>, which the chart reads.
        /// </summary>
        public DO.UserSettings UserSettings
        {
            get
            {
                if (_userSettings == null)
                {
                    _userSettings = ReadFile<DO.UserSettings>(new XmlSerializer(typeof(DO.UserSettings)), Path.Combine(SettingsFolder, UserSettingsFile)) ?? new DO.UserSettings();
                    ApplyUserSettings();
                }

                return _userSettings;
            }
        }

        /// <summary>
        /// The name of the template applied last, which the save dialog offers.
        /// </summary>
        public string LastTemplateApplied { get; private set; }

        private Template ChartTemplate
        {
            get { return _template ?? (_template = new Template(this)); }
        }

        private static XmlSerializer ChartSerializer
        {
            get
            {
                if (_chartSerializer == null)
                {
                    // The saved line studies and their positions are of the kinds derived from
                    // the two base records.
                    var extraTypes = typeof(DO.Chart).Assembly.GetTypes()
                        .Where(t => t.IsPublic && !t.IsAbstract && (t.IsSubclassOf(typeof(DO.LineStudy)) || t.IsSubclassOf(typeof(DO.BasePosition))))
                        .ToArray();
                    _chartSerializer = new XmlSerializer(typeof(DO.Chart), extraTypes);
                }

                return _chartSerializer;
            }
        }

        public void SaveUserSettings()
        {
            WriteFile(new XmlSerializer(typeof(DO.UserSettings)), Path.Combine(SettingsFolder, UserSettingsFile), UserSettings);
            ApplyUserSettings();
        }

        /// <summary>
        /// The names of the templates in the templates folder.
        /// </summary>
        public List<string> GetTemplates()
        {
            var folder = TemplatesFolder;
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }

            return Directory.GetFiles(folder, "*" + TemplateExtension).Select(Path.GetFileNameWithoutExtension).ToList();
        }

        public bool ExistTemplate(string templateName)
        {
            return GetTemplates().Any(t => string.Equals(t, templateName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Writes the chart's saved form as the template <paramref name="templateName"/>, replacing
        /// one of that name.
        /// </summary>
        public void SaveTemplate(string templateName)
        {
            WriteFile(ChartSerializer, GetTemplatePath(templateName), Serialize());
            LastTemplateApplied = templateName;
        }

        /// <summary>
        /// Puts the properties that the template keeps onto the chart: the rest of its saved form
        /// stays the chart's own.
        /// </summary>
        public void ApplyTemplateInChart(string templateName)
        {
            var template = ReadFile<DO.Chart>(ChartSerializer, GetTemplatePath(templateName));
            if (template == null)
            {
                return;
            }

            var chart = Serialize();
            foreach (var property in typeof(DO.Chart).GetProperties())
            {
                var attribute = property.GetCustomAttribute<ChartTemplateAttribute>();
                if (attribute != null && attribute.IsPropertyChartTemplate)
                {
                    property.SetValue(chart, property.GetValue(template));
                }
            }

            Deserialize(chart);
            LastTemplateApplied = templateName;
        }

        public void RemoveTemplate(string templateName)
        {
            var path = GetTemplatePath(templateName);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public void RenameTemplate(string oldName, string newName)
        {
            File.Move(GetTemplatePath(oldName), GetTemplatePath(newName));
            if (string.Equals(LastTemplateApplied, oldName, StringComparison.InvariantCultureIgnoreCase))
            {
                LastTemplateApplied = newName;
            }
        }

        /// <summary>
        /// Opens the template menu at the pointer: the templates that have a shortcut, saving the
        /// chart as a template and the templates' settings. A right click on a template opens its
        /// settings.
        /// </summary>
        public void TemplateMenu()
        {
            var menu = new ContextMenu { PlacementTarget = this, Placement = PlacementMode.MousePoint };
            var shortCutItems = new ContextMenu();
            ChartTemplate.GetChartTemplateNamesForMenu(this, GetTemplates(), menu.Items, shortCutItems.Items, (sender, e) =>
            {
                menu.IsOpen = false;
                ShowInteropDialog(new TemplateConfigControl(this, (string)((MenuItem)sender).Tag));
                e.Handled = true;
            });
            var save = new MenuItem { Header = CultureResource.TEMPLATE_SAVE_TITLE };
            save.Click += (sender, e) => ShowInteropDialog(new TemplateSaveControl(this));
            menu.Items.Add(save);
            var config = new MenuItem { Header = CultureResource.TEMPLATE_CONFIG_TITLE };
            config.Click += (sender, e) => ShowInteropDialog(new TemplateConfigControl(this));
            menu.Items.Add(config);
            menu.IsOpen = true;
        }

        /// <summary>
        /// The chart's saved form: its period, price style, scaling, fill, colour scheme, bar width,
        /// formula, panels and series, with its indicators and line studies.
        /// </summary>
        public DO.Chart Serialize(DO.Chart serialized = null)
        {
            var chart = serialized ?? new DO.Chart();
            chart.PeriodType = PeriodType;
            chart.CustomInterval = Interval;
            chart.SeriesTypeSelected = SeriesTypeSelected;
            chart.ShowBarColors = ShowBarColors;
            chart.IntervalWidth = IntervalWidth;
            chart.HasGridLastClose = HasGridLastClose;
            chart.ScalingType = ScalingType;
            chart.DataIndexType = DataIndexType;
            chart.SymbolWatermark = SymbolWatermark;
            chart.FillArea = FillArea;
            chart.ColorSchemeName = ColorSchemeName;
            chart.IsTableValueVisible = ShowTableValues;
            chart.FormulaConfig = FormulaConfig.Create(FormulaConfig);
            chart.SelectedSymbol = MainSymbol.Code;
            chart.Size = RenderSize;
            chart.Panels.Clear();
            chart.Series.Clear();
            foreach (var panel in _panelsContainer.Panels)
            {
                chart.Panels.Add(new DO.Panel
                {
                    Index = panel.Index,
                    HasOHLC = panel.SeriesCollection.Any(s => s.OHLCType == SeriesTypeOHLC.Close),
                    HasVolume = panel.SeriesCollection.Any(s => s.OHLCType == SeriesTypeOHLC.Volume),
                    RowStarProportion = _panelsContainer.RowDefinitions[panel.Index].Height.Value
                });
                foreach (var series in panel.SeriesCollection)
                {
                    chart.Series.Add(new DO.Serie
                    {
                        Name = series.Name,
                        FullName = series.FullName,
                        OHLCType = series.OHLCType,
                        PanelIndex = panel.Index,
                        SeriesIndex = panel.SeriesCollection.IndexOf(series),
                        SeriesType = series.SeriesType,
                        Opacity = series.Opacity,
                        UpColor = ColorText(series.UpColor),
                        DownColor = ColorText(series.DownColor),
                        StrokeColor = ColorText(series.StrokeColor),
                        SeriesVisibilityState = series.SeriesVisibility
                    });
                }
            }

            chart.RootGridRowStarProportion = chart.Panels[0].RowStarProportion;
            SaveIndicators(chart);
            SaveLineStudies(chart);
            return chart;
        }

        /// <summary>
        /// Rebuilds the chart from its saved form; a new period or formula asks for the main
        /// symbol's bars again.
        /// </summary>
        public void Deserialize(DO.Chart source)
        {
            Freeze();
            try
            {
                var period = source.PeriodType.IsIntraday() ? new ChartPeriodInfo(source.PeriodType, source.CustomInterval) : new ChartPeriodInfo(source.PeriodType);
                var newPeriod = period.Periodicity != PeriodType || period.Interval != Interval;
                var newFormula = !FormulaConfig.Equals(source.FormulaConfig);
                FormulaConfig.UpdateFrom(source.FormulaConfig);
                SeriesTypeSelected = source.SeriesTypeSelected;
                ShowBarColors = source.ShowBarColors;
                HasGridLastClose = source.HasGridLastClose;
                ScalingType = source.ScalingType;
                DataIndexType = source.DataIndexType;
                SymbolWatermark = source.SymbolWatermark;
                FillArea = source.FillArea;
                if (source.IsTableValueVisible != ShowTableValues)
                {
                    ShowHideTableValues();
                }

                if (source.IntervalWidth > 0)
                {
                    IntervalWidth = source.IntervalWidth;
                }

                foreach (var serie in source.Series)
                {
                    var series = GetSeries(MainSymbol, serie.OHLCType);
                    if (series == null || series.Panel.Index != serie.PanelIndex || series.FullName != serie.FullName)
                    {
                        continue;
                    }

                    series.Opacity = serie.Opacity;
                    series.UpColor = ColorBrush(serie.UpColor);
                    series.DownColor = ColorBrush(serie.DownColor);
                    series.StrokeColor = ColorBrush(serie.StrokeColor);
                    series.SeriesVisibility = serie.SeriesVisibilityState;
                }

                RestoreIndicators(source);
                RestoreLineStudies(source);
                if (source.ColorSchemeName != null && source.ColorSchemeName != ColorSchemeName && (source.ColorSchemeName.Length == 0 || File.Exists(source.ColorSchemeName)))
                {
                    SetColorSchemeInChart(source.ColorSchemeName);
                    ColorSchemeName = source.ColorSchemeName;
                }

                foreach (var panel in source.Panels.Where(p => p.Index < PanelsCount && p.RowStarProportion > 0))
                {
                    _panelsContainer.RowDefinitions[panel.Index].Height = new GridLength(panel.Index == 0 && source.RootGridRowStarProportion > 0 ? source.RootGridRowStarProportion : panel.RowStarProportion, GridUnitType.Star);
                }

                if (newPeriod)
                {
                    ChangePeriod(period);
                }
                else if (newFormula)
                {
                    OnPropertyChanged(FormulaConfigChangedProperty.Name);
                    ReloadMainSymbol();
                }

                Update(true);
            }
            finally
            {
                Unfreeze();
            }
        }

        /// <summary>
        /// The indicators' part of the saved form (<see cref="DO.Chart.Indicators"/>, with the
        /// panels they make); the indicators area writes and restores it.
        /// </summary>
        partial void SaveIndicators(DO.Chart chart);

        partial void RestoreIndicators(DO.Chart chart);

        /// <summary>
        /// The line studies' part of the saved form (<see cref="DO.Chart.LineStudies"/>); the line
        /// studies area writes and restores it.
        /// </summary>
        partial void SaveLineStudies(DO.Chart chart);

        partial void RestoreLineStudies(DO.Chart chart);

        /// <summary>
        /// Ctrl+0..9 apply the template of that shortcut.
        /// </summary>
        private bool TemplateKeyDown(KeyEventArgs e)
        {
            return ChartTemplate.ChartTemplateKeyDown(e);
        }

        /// <summary>
        /// A new chart takes the user's default template when it is first shown.
        /// </summary>
        private void ApplyDefaultTemplate()
        {
            if (_defaultTemplateApplied)
            {
                return;
            }

            _defaultTemplateApplied = true;
            var name = UserSettings.NameTemplateDefault;
            if (!string.IsNullOrEmpty(name) && ExistTemplate(name))
            {
                ApplyTemplateInChart(name);
            }
        }

        /// <summary>
        /// The user's fonts, toolbar labels and crosshair while drawing go on to
        /// <see cref="GeneralConfig.Instance"/>, and the panels' labels are built anew in them.
        /// </summary>
        private void ApplyUserSettings()
        {
            var config = GeneralConfig.Instance;
            config.ScaleFont = _userSettings.ScaleFont;
            config.ScaleFontSize = _userSettings.ScaleFontSize;
            config.TitleFont = _userSettings.TitleFont;
            config.TitlesFontSize = _userSettings.TitlesFontSize;
            config.LineStudiesFont = _userSettings.LineStudiesFont;
            config.LineStudiesFontSize = _userSettings.LineStudiesFontSize;
            config.ShowToolbarLabels = _userSettings.ShowToolbarLabels;
            config.ShowCrosshairOnDrawing = _userSettings.ShowCrosshairOnDrawing;
            config.IsLoaded = true;
            config.UpdateChanges();
            foreach (var panel in GetAllChartPanels())
            {
                UpdatePanelLabels(panel);
            }
        }

        private string GetTemplatePath(string templateName)
        {
            return Path.Combine(TemplatesFolder, templateName + TemplateExtension);
        }

        private static string ColorText(Brush brush)
        {
            var solid = brush as SolidColorBrush;
            return solid == null ? null : solid.Color.ToString();
        }

        private static SolidColorBrush ColorBrush(string text)
        {
            return string.IsNullOrEmpty(text) ? null : new SolidColorBrush((Color)ColorConverter.ConvertFromString(text));
        }

        private static T ReadFile<T>(XmlSerializer serializer, string path) where T : class
        {
            if (!File.Exists(path))
            {
                return null;
            }

            using (var stream = File.OpenRead(path))
            {
                return (T)serializer.Deserialize(stream);
            }
        }

        private static void WriteFile(XmlSerializer serializer, string path, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                serializer.Serialize(stream, value);
            }
        }
    }
}
