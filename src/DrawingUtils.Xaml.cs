using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using JalvaDor.Resources;

namespace JalvaDor
{
    public static partial class DrawingUtils
    {
        private static object GetImageErrorControl()
        {
            // Loads the built-in error image from this assembly's resources; it is not wrapped in
            // a try, so a failure here escapes the caller's catch.
            return XamlReader.Load(Application.GetResourceStream(new Uri("/JalvaDor.StockChartX;component/Images/ImageError.xaml", UriKind.Relative)).Stream);
        }

        #region Load Control From XAML

        /// <summary>
        /// Loads a control from a XAML file after translating its resources. Returns an error image control when loading fails.
        /// </summary>
        public static object LoadControlFromXaml(string xamlFile, Object defaultColor = null)
        {
            object returnControl = null;
            if (String.IsNullOrEmpty(xamlFile))
                return null;

            try
            {
                string xamlContent = String.Empty;
                using (var reader = new StreamReader(xamlFile))
                {
                    xamlContent = reader.ReadToEnd();
                }

                // Resource keys in the raw text are translated before parsing, so the XAML must
                // parse only after translation.
                var resourcedata = BroadcastResourceManager.TranslateResources(xamlContent, defaultColor);
                returnControl = XamlReader.Parse(resourcedata);
                // A null result is turned into an exception so it takes the same
                // log-and-error-image path as other failures.
                if (returnControl == null)
                    throw new XamlParseException(String.Format("Failed to load template control from XAML content of file \"{0}\" during resource load.", xamlFile));
            }
            catch (Exception ex)
            {
                Logger.WriteEntry(ex);
                // Any read or parse failure yields the error image rather than null; only an empty
                // path returns null.
                returnControl = GetImageErrorControl();
            }
            return returnControl;
        }
        #endregion
    }
}
