/*
 * Keeps one WPF resource dictionary per color-scheme ID and hands out chart brushes for ColorKey
 * values. ResetColorScheme has to run first: it stores the current ID, registers a dictionary for
 * it and selects it, and until then Get returns Black. Set writes a brush into the selected
 * dictionary and records its key. Get reads back a stored brush only for recorded keys and
 * otherwise builds a default through GetDefaultColor and GetBrush. All state is static and shared
 * by every chart, and Get and Set both reselect the dictionary by ID as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using JalvaDor.Factory;
using JalvaDor.PriceStyles;


namespace JalvaDor
{
    /// <summary>
    /// Reseource color from resource color dictionaries
    /// </summary>
    public static class ResourceColorScheme
    {
        /// <summary>
        /// Each member name doubles, through ToString, as the string key read and written in the
        /// resource dictionary, so renaming a member changes which resource it uses.
        /// </summary>
        public enum ColorKey
        {
            BackGroundChart, BackGroundZebraChart, BackGroundInspetor, BackGroundTableValues,
            BackGroundToolbarLabelsHeader, BackGroundHeaderInspector,
            BackGroundAreaFilling,
            TextColorToolBarHeader,
            TextColorInspectorHeader,
            TextColorTableValues, BackGroundScale, LineScales, SeriesStroke,
            ColorPositiveCandle, ColorNegativeCandle, ColorChartLine, ColorPositiveBar,
            ColorNegativeBar, HorizontalGridLine, GridLastClose, Traces, Fibonacci,
            Fans, Texts, Symbols, Lines, Figures, MovingAverages,
            Studies1stLine, Studies2stLine, Studies3stLine, Studies4stLine, Parabolic,
            PositiveHistogram, NegativeHistogram, Volatility, LowerStair,
            UpperStair, BottomStair, TopStair, ZigZag,
            Pivot, PivotR3, PivotR2, PivotR1, PivotS1, PivotS2, PivotS3, VariometerGrid,
            VariometerLine 
        }

        /// <summary>
        ///RU: 1) Создание словаря ресурсов для каждого инстанса, 2) Создание пустого словаря для обновления цветов
        /// </summary>
        static ResourceColorScheme()
        {
            _resourceDictionaries = new Dictionary<string, ResourceDictionary>();
            _brushKeys = new List<string>();
        }

        /// <summary>
        /// Holds one dictionary per scheme ID, added by SetColorSchemeDictionary. No entry is
        /// removed or replaced here, so resetting to a known ID reuses its earlier dictionary,
        /// including brushes written by Set.
        /// </summary>
        static readonly Dictionary<string, ResourceDictionary> _resourceDictionaries;
        /// <summary>
        /// The dictionary Get and Set work on. It is null until ResetColorScheme has run, and stays
        /// null in unit-test runs; then Get returns Black and Set does nothing.
        /// </summary>
        static ResourceDictionary _dictionary;
        /// <summary>
        /// Keys written by Set since the last reset. It is a single list for all scheme IDs, so a
        /// key set under one ID also makes Get read the stored brush under another.
        /// </summary>
        static List<string> _brushKeys;
        static string _strKey { get; set; }
        static BrushConverter BrushConvert { get; set; }
        static string _colorSchemeChartID { get; set; }

        /// <summary>
        /// Changes only the current ID. Registering and selecting a dictionary for it is left to
        /// ResetColorScheme.
        /// </summary>
        public static void SetColorSchemeChartID(string colorSchemeChartID)
        {
            _colorSchemeChartID = colorSchemeChartID;
        }
        /// <summary>
        /// A null chart passes a null ID, so the current scheme ID is used instead.
        /// </summary>
        public static Brush Get(ColorKey key, StockChartX chart)
        {
            return Get(key, chart?.ColorSchemeChartID); 
        }

        /// <summary>
        /// Example: after ResetColorScheme("A") and Set(ColorKey.Texts, b), Get(ColorKey.Texts)
        /// returns b. Get(ColorKey.Lines) returns a fresh default even if the dictionary holds a
        /// Lines entry, because Lines was never Set.
        /// </summary>
        public static Brush Get(ColorKey key, string colorSchemeChartID = null)
        {
            object brush = null;
            if (_dictionary == null)
                return Brushes.Black;
            if (colorSchemeChartID == null)
                colorSchemeChartID = _colorSchemeChartID;
            if (string.IsNullOrEmpty(colorSchemeChartID))
                return Brushes.Black;
            // An unregistered ID leaves the previously selected dictionary in place instead of
            // failing, so the lookup uses whatever scheme was selected last.
            if (_resourceDictionaries.ContainsKey(colorSchemeChartID))
                _dictionary = _resourceDictionaries[colorSchemeChartID];
            _strKey = key.ToString();
            // Keys missing from the loaded dictionary give Black, even though GetDefaultColor has
            // a case for every key.
            if (!_dictionary.Contains(_strKey))
                return Brushes.Black;

            // Only brushes written through Set are read back from the dictionary. The Count check
            // just skips the list search when nothing has been set.
            if (_brushKeys.Count > 0)
            {
                if (_brushKeys.Contains(_strKey))
                {
                    brush = _dictionary[_strKey] as Brush;
                    InternalUtils.TryFreeze(brush as Brush);
                    return brush as Brush;
                }
            }
            // Defaults are not cached; GetDefaultColor builds a new brush on each call.
            brush = GetDefaultColor(key);
            InternalUtils.TryFreeze(brush as Brush);
            return brush as Brush;
        }


        /// <summary>
        /// RU: Создает ресурсы для каждой схемы цвета. (для каждого статического инстанса) Все ресурсы используют статические кисти и цвета, определенные в GetDefaultColor
        /// </summary>
        /// <param name="colorSchemeChartID">RU: идентификатор схемы цвета</param>
        public static void ResetColorScheme(string colorSchemeChartID)
        {
            // The ID must be stored before SetColorSchemeDictionary, which registers and selects a
            // dictionary under _colorSchemeChartID.
            SetColorSchemeChartID(colorSchemeChartID);
            _brushKeys.Clear(); //RU: при смене схемы очищается набор обновленных цветов
            SetColorSchemeDictionary();
        }

        /// <summary>
        /// RU: Обновить кисть в текущем словаре ресурсов
        /// </summary>
        public static void Set(ColorKey key, Brush brush)
        {
            // Set does nothing before the first ResetColorScheme or without a current ID. Unknown
            // keys are logged and ignored, so Set can only overwrite keys that the loaded
            // dictionary already defines.
            if (_dictionary == null) return;
            if (string.IsNullOrEmpty(_colorSchemeChartID)) return;
            if (_resourceDictionaries.ContainsKey(_colorSchemeChartID))
                _dictionary = _resourceDictionaries[_colorSchemeChartID];
            _strKey = key.ToString();
            if (!_dictionary.Contains(_strKey))
            {
                Logger.WriteEntry(new Exception("Failed get value from ResourceDictionary, key = " + _strKey + " not exist"));
                return;
            }
            _dictionary[_strKey] = brush;
            // Recording the key is what makes Get return this brush instead of the default. The
            // check keeps the list free of duplicates.
            if (!_brushKeys.Contains(_strKey))
            {
                _brushKeys.Add(_strKey);
            }
        }

        /// <summary>
        /// RU: Создает новый словарь и вызывает новую схему цвета
        /// </summary>
        static void SetColorSchemeDictionary()
        {
            object dict;
            // In unit-test runs nothing is loaded. A null entry can then be registered for the ID,
            // _dictionary ends up null, and Get keeps returning Black.
            if (InternalUtils.IsRunningTestUnit())
            {
                dict = null;
            }
            else
            {
                // A new dictionary is loaded from the resource URI on every call, but it is kept
                // only when the ID is new or empty.
                dict = new ResourceDictionary();
                ((ResourceDictionary)dict).Source = new Uri(InternalUtils.DecryptString('%', null, 6, 1637812117), UriKind.RelativeOrAbsolute);
            }

            if (!string.IsNullOrEmpty(_colorSchemeChartID))
            {
                // For an ID already present, the existing dictionary wins and the freshly loaded
                // one is dropped. Brushes written by Set before the reset stay in it, but the
                // cleared _brushKeys hides them from Get until they are set again.
                if (!_resourceDictionaries.ContainsKey(_colorSchemeChartID))
                {
                    _resourceDictionaries.Add(_colorSchemeChartID, (ResourceDictionary)dict);
                }
                if (_resourceDictionaries.ContainsKey(_colorSchemeChartID))
                    dict = _resourceDictionaries[_colorSchemeChartID];
            }
            // With an empty ID the loaded dictionary is selected without being registered. Set,
            // and Get without an explicit ID, then return early because the ID is empty.
            _dictionary = dict as ResourceDictionary;
        }

        /// <summary>
        /// Turns brush text into a Brush through BrushFactory.Create. Empty text gives Black, and
        /// any exception is logged and also gives Black, so callers never see an exception from
        /// here.
        /// </summary>
        private static Brush GetBrush(string brushText)
        {
            object result;
            try
            {
                if (string.IsNullOrEmpty(brushText))
                    return Brushes.Black;
                result = BrushFactory.Create(brushText);
            }
            catch (Exception ex)
            {
                Logger.WriteEntry(ex, false);
                result = Brushes.Black;
            }
            return result as Brush;
        }

        /// <summary>
        /// Every named ColorKey has a case, so the Black start value only covers integers cast to
        /// ColorKey outside the enum. Several keys reuse one expression: ColorChartLine and
        /// ColorPositiveBar share ColorPositiveCandle's, and ColorNegativeBar shares
        /// ColorNegativeCandle's.
        /// </summary>
        private static Brush GetDefaultColor(ColorKey colorKey)
        {
            object brush = Brushes.Black;
            switch (colorKey)
            {
                case ColorKey.BackGroundChart: brush = Brushes.Black; break;
                case ColorKey.BackGroundZebraChart: brush = GetBrush(JalvaDor.Commands.RelatedNewsMenuCommand.DecryptString(7845411, 21, 7L, 3)); break;
                case ColorKey.BackGroundInspetor: brush = Brushes.Black; break;
                case ColorKey.BackGroundTableValues: brush = Brushes.Black; break;
                case ColorKey.BackGroundToolbarLabelsHeader: brush = GetBrush(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecryptString(1268035967, typeof(JalvaDor.LineStudies.Variometer.SearchType), 6)); break;
                case ColorKey.BackGroundHeaderInspector: brush = Brushes.Black; break;
                case ColorKey.BackGroundAreaFilling: brush = GetBrush(JalvaDor.Markers.MarkerCollection.DecryptString(null, 1943354470, 5, 1)); break;
                case ColorKey.TextColorToolBarHeader: brush = Brushes.Black; break;
                case ColorKey.TextColorInspectorHeader: brush = Brushes.White; break;
                case ColorKey.TextColorTableValues: brush = Brushes.White; break;
                case ColorKey.BackGroundScale: brush = GetBrush(UneditableConverter.DecryptString('Ê', 9, 241193637, 0)); break;
                case ColorKey.LineScales: brush = Brushes.White; break;
                case ColorKey.SeriesStroke: brush = GetBrush(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecryptString(1268035948, typeof(CalculationType), 1)); break;
                case ColorKey.ColorPositiveCandle: brush = GetBrush(ColorExtensions.DecryptString(null, 724109462, 0, 3)); break;
                case ColorKey.ColorNegativeCandle: brush = GetBrush(Candles.DecryptString(841160443, 6, 13L)); break;
                case ColorKey.ColorChartLine: brush = GetBrush(ColorExtensions.DecryptString(null, 724109462, 0, 3)); break;
                case ColorKey.ColorPositiveBar: brush = GetBrush(ColorExtensions.DecryptString(null, 724109462, 0, 3)); break;
                case ColorKey.ColorNegativeBar: brush = GetBrush(Candles.DecryptString(841160443, 6, 13L)); break;
                case ColorKey.HorizontalGridLine: brush = GetBrush(RowDefinitions.DecryptString(null, 5, null, 1703828087)); break;
                case ColorKey.GridLastClose: brush = GetBrush(JalvaDor.Commands.ShowHideTableValuesCommand.DecryptString(3, null, 208740363)); break;
                case ColorKey.Traces: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.Fibonacci: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.Fans: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.Texts: brush = GetBrush(Candles.DecryptString(841160441, 8, 3L)); break;
                case ColorKey.Symbols: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.Lines: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.Figures: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.MovingAverages: brush = GetBrush(InternalUtils.DecryptString('V', null, 3, 1637811805)); break;
                case ColorKey.Studies1stLine: brush = GetBrush(Candles.DecryptString(841160441, 8, 3L)); break;
                case ColorKey.Studies2stLine: brush = GetBrush(UneditableConverter.DecryptString('Ê', 9, 241193637, 0)); break;
                case ColorKey.Studies3stLine: brush = GetBrush(JalvaDor.Markers.MarkerCollection.DecryptString(null, 1943354470, 5, 1)); break;
                case ColorKey.Studies4stLine: brush = GetBrush(JalvaDor.Commands.LineStudyLockUnlockAllCommand.DecryptString(1268035948, typeof(CalculationType), 1)); break;
                case ColorKey.Parabolic: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.PositiveHistogram: brush = GetBrush(Candles.DecryptString(841160441, 8, 3L)); break;
                case ColorKey.NegativeHistogram: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.Volatility: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.LowerStair: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.UpperStair: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.BottomStair: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.TopStair: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                // ZigZag, like the background and text keys above, uses a fixed framework brush
                // instead of text passed through GetBrush.
                case ColorKey.ZigZag: brush = Brushes.White; break;
                case ColorKey.Pivot: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.PivotR3: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.PivotR2: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.PivotR1: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.PivotS1: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.PivotS2: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.PivotS3: brush = GetBrush(Candles.DecryptString(841160440, 5, 6L)); break;
                case ColorKey.VariometerGrid: brush = GetBrush(RowDefinitions.DecryptString(null, 5, null, 1703828087)); break;
                case ColorKey.VariometerLine: brush = Brushes.Black; break;
            }

            return (Brush)brush;
        }
    }
}
