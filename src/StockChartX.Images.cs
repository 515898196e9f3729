using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace JalvaDor
{
    /// <summary>
    /// The chart as an image: copied to the clipboard or saved to a file.
    /// </summary>
    public partial class StockChartX
    {
        private const string ImageFileFilter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif";

        /// <summary>
        /// Copies the chart as it shows to the clipboard; a clipboard that another program holds
        /// or another failure is told in a message.
        /// </summary>
        public void CopyImage()
        {
            try
            {
                Clipboard.SetImage(RenderImage());
            }
            catch (COMException)
            {
                MessageBox.Show(CultureResource.MSG_ERROR_CLIPBOARD, CultureResource.MSG_TITLE_ERROR_CLIPBOARD, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception)
            {
                MessageBox.Show(CultureResource.MSG_UNKNOWN_ERROR_CLIPBOARD, CultureResource.MSG_TITLE_ERROR_CLIPBOARD, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Saves the chart as it shows to an image file the user names, in the folder and of the
        /// kind chosen last (<see cref="Serialization.DataObjects.UserSettings.SaveImagePath"/>,
        /// <see cref="Serialization.DataObjects.UserSettings.SaveImageFileTypeIndex"/>).
        /// </summary>
        public void SaveChartToImageFile()
        {
            var settings = UserSettings;
            var dialog = new SaveFileDialog
            {
                Filter = ImageFileFilter,
                FilterIndex = Math.Max(settings.SaveImageFileTypeIndex, 0) + 1,
                FileName = MainSymbol.Code,
                InitialDirectory = Directory.Exists(settings.SaveImagePath) ? settings.SaveImagePath : string.Empty
            };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            BitmapEncoder encoder;
            switch (dialog.FilterIndex)
            {
                case 2:
                    encoder = new JpegBitmapEncoder();
                    break;
                case 3:
                    encoder = new BmpBitmapEncoder();
                    break;
                case 4:
                    encoder = new GifBitmapEncoder();
                    break;
                default:
                    encoder = new PngBitmapEncoder();
                    break;
            }

            encoder.Frames.Add(BitmapFrame.Create(RenderImage()));
            using (var stream = File.Create(dialog.FileName))
            {
                encoder.Save(stream);
            }

            settings.SaveImageFileTypeIndex = dialog.FilterIndex - 1;
            settings.SaveImagePath = Path.GetDirectoryName(dialog.FileName);
            SaveUserSettings();
        }

        private BitmapSource RenderImage()
        {
            var dpi = VisualTreeHelper.GetDpi(this);
            var bitmap = new RenderTargetBitmap((int)Math.Ceiling(ActualWidth * dpi.DpiScaleX), (int)Math.Ceiling(ActualHeight * dpi.DpiScaleY), dpi.PixelsPerInchX, dpi.PixelsPerInchY, PixelFormats.Pbgra32);
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                context.DrawRectangle(Background ?? Brushes.White, null, new Rect(RenderSize));
                context.DrawRectangle(new VisualBrush(this), null, new Rect(RenderSize));
            }

            bitmap.Render(visual);
            return bitmap;
        }
    }
}
