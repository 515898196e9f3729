using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using JalvaDor.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// The user's colour schemes (<see cref="AlterColorSchemeControl"/>, the chart's options): XAML
    /// resource dictionaries of brushes keyed by the names of <see cref="ResourceColorScheme.ColorKey"/>,
    /// in the ColorSchemes folder of <see cref="SettingsFolder"/>.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The scheme the user chose (its file); empty for the default colours.
        /// </summary>
        public string ColorSchemeName { get; set; } = string.Empty;

        public string ColorSchemesFolder
        {
            get { return Path.Combine(SettingsFolder, "ColorSchemes"); }
        }

        /// <summary>
        /// The schemes' files, named from <see cref="ColorScheme.AltColorSchPath"/>, the folder they
        /// are in.
        /// </summary>
        public List<string> RequestSchemesList()
        {
            ColorScheme.AltColorSchPath = ColorSchemesFolder + Path.DirectorySeparatorChar;
            return Directory.Exists(ColorSchemesFolder) ? Directory.GetFiles(ColorSchemesFolder, "*.xaml").ToList() : new List<string>();
        }

        /// <summary>
        /// Paints the chart in the scheme <paramref name="colorSchemeName"/>: its brushes take the
        /// place of the colours of their keys (<see cref="ResourceColorScheme.Set"/>, which keeps
        /// them while the scheme's default dictionary is loaded); empty, none is taken.
        /// </summary>
        public void SetColorSchemeInChart(string colorSchemeName)
        {
            if (!string.IsNullOrEmpty(colorSchemeName))
            {
                ResourceDictionary scheme;
                using (var stream = File.OpenRead(colorSchemeName))
                {
                    scheme = (ResourceDictionary)XamlReader.Load(stream);
                }

                foreach (ResourceColorScheme.ColorKey key in Enum.GetValues(typeof(ResourceColorScheme.ColorKey)))
                {
                    var brush = scheme[key.ToString()] as Brush;
                    if (brush != null)
                    {
                        ResourceColorScheme.Set(key, brush);
                    }
                }
            }

            foreach (var lineStudy in LineStudiesCollection.Concat(new LineStudy[] { _ruler, _variometer, _newsIntervalSelection }).Where(s => s != null))
            {
                lineStudy.UpdateDefaultColor();
            }

            foreach (var panel in GetAllChartPanels())
            {
                UpdatePanelLabels(panel);
            }

            Update(true);
        }
    }
}
