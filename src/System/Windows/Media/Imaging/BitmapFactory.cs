/*
 * Creates WriteableBitmap instances in the premultiplied 32-bit BGRA format, either blank,
 * converted from another BitmapSource, or decoded from images. FromResource prefixes the calling
 * assembly's name and hands off to FromContent. FromContent opens the application resource stream
 * and passes it to FromStream for decoding.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace System.Windows.Media.Imaging
{
    public static class BitmapFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WriteableBitmap New(int pixelWidth, int pixelHeight)
        {
            // Sizes below 1 are clamped to 1, so New(0, -5) yields a 1×1 bitmap at 96 DPI.
            if (pixelHeight < 1)
            {
                pixelHeight = 1;
            }
            if (pixelWidth < 1)
            {
                pixelWidth = 1;
            }
            return new WriteableBitmap(pixelWidth, pixelHeight, 96.0, 96.0, PixelFormats.Pbgra32, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WriteableBitmap ConvertToPbgra32Format(BitmapSource source)
        {
            // A source already in Pbgra32 is copied directly. Any other source goes through
            // FormatConvertedBitmap, whose properties must be set between BeginInit and EndInit.
            if (source.Format == PixelFormats.Pbgra32)
            {
                return new WriteableBitmap(source);
            }
            FormatConvertedBitmap formatConvertedBitmap = new FormatConvertedBitmap();
            formatConvertedBitmap.BeginInit();
            formatConvertedBitmap.Source = source;
            formatConvertedBitmap.DestinationFormat = PixelFormats.Pbgra32;
            formatConvertedBitmap.EndInit();
            return new WriteableBitmap(formatConvertedBitmap);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WriteableBitmap FromResource(string relativePath)
        {
            // GetCallingAssembly runs inside this method, so the prefix is the name of the
            // assembly whose code called FromResource.
            return BitmapFactory.FromContent(new AssemblyName(Assembly.GetCallingAssembly().FullName).Name + LyAtnIMuZoN3QrvdU0t.CL7beuKzn9NqDTQobms.bvIaXX5iuW(132) + relativePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WriteableBitmap FromContent(string relativePath)
        {
            WriteableBitmap result;
            // The stream is disposed once FromStream returns. By then the WriteableBitmap
            // constructor has copied the decoded pixels.
            using (Stream stream = Application.GetResourceStream(new Uri(relativePath, UriKind.Relative)).Stream)
            {
                result = BitmapFactory.FromStream(stream);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WriteableBitmap FromStream(Stream stream)
        {
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CreateOptions = BitmapCreateOptions.None;
            bitmapImage.StreamSource = stream;
            bitmapImage.EndInit();
            // The WriteableBitmap holds its own copy of the pixels, so the BitmapImage is not
            // needed after this point.
            WriteableBitmap result = new WriteableBitmap(bitmapImage);
            bitmapImage.UriSource = null;
            return result;
        }
    }
}
