using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using JalvaDor.Indicators;
using JalvaDor.Resources;

namespace JalvaDor
{
    public static class DrawingUtils
    {
        /// <summary>
        /// Assigns a bitmap cache to the element.
        /// </summary>
        /// <param name="element">element to be cached</param>
        public static void CreateBitmapCache(this UIElement element)
        {
            var cache = new BitmapCache();
            cache.SnapsToDevicePixels = true;
            element.CacheMode = cache;
        }

        private static object GetImageErrorControl()
        {
            // Loads the built-in error image from this assembly's resources; it is not wrapped in
            // a try, so a failure here escapes the caller's catch.
            return XamlReader.Load(Application.GetResourceStream(new Uri("/JalvaDor.StockChartX;component/Images/ImageError.xaml", UriKind.Relative)).Stream);
        }

        #region DrawText using FormattedText object

        /// <summary>
        /// Draws the formatted text on top of a bordered background rectangle padded around the text.
        /// </summary>
        public static void DrawTextBlock(this DrawingContext drawingContext, FormattedText formattedText, Point origin, Pen pen = null, Brush background = null)
        {
            const double bottomPadding = 2;
            const double leftPadding = 2;
            const double rightPadding = 4;
            const double topPadding = 1;

            // The rectangle starts leftPadding left of the text and is rightPadding wider, so
            // about 2 units show on each side; likewise 1 above and 1 below. For text 50x12 at
            // (10,20) the rectangle is (8,19) sized 54x14.
            var rectHeight = formattedText.Height + bottomPadding;
            var rectWidth = formattedText.Width + rightPadding;

            if (pen == null)
            {
                pen = new Pen(Helper.TextBorderColor, 1);
                // Frozen pens are read-only and cheaper to render; a new pen is made on each call
                // without one.
                pen.Freeze();
            }

            if (background == null)
            {
                background = Helper.IndicatorTextBackground;
                // This freezes the shared brush from Helper itself, so it becomes read-only for
                // every later user; a non-frozen caller brush is left as given.
                background.Freeze();
            }

            drawingContext.DrawRectangle(background, pen, new Rect(origin.X - leftPadding, origin.Y - topPadding, rectWidth, rectHeight));
            drawingContext.DrawText(formattedText, origin);
        }

        #endregion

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

        #region Viewbox Button Configuration

        public static void ConfigureButtonStyle(Viewbox viewBox, object parent, double width = 16, double height = 16)
        {
            InternalUtils.EnableRaisingMouseEvents(viewBox, true);
            viewBox.Width = width;
            viewBox.Height = height;
            viewBox.Tag = parent;
            viewBox.Margin = new Thickness(1, 0, 1, 0);
            viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            viewBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Starts collapsed; the caller is expected to show it. Tag holds the owner so event
            // handlers can reach it.
            viewBox.Visibility = System.Windows.Visibility.Collapsed;
        }
        #endregion
    }
}
