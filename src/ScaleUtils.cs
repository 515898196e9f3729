/*
 * Converts a window's horizontal DPI into a scale factor relative to 96 DPI and caches it in a
 * static field. Only the first call reads the device, and later calls return that value whatever
 * handle they pass.
 */
using System;
using System.Drawing;

namespace JalvaDor
{
    using System.Windows;

    public static class ScaleUtils
    {
        private static float _dpiFactor;

        public static float GetDpiFactor(IntPtr windowHandle)
        {
            if (_dpiFactor == 0f)
            {
                var graphics = Graphics.FromHwnd(windowHandle);

                var dpi = graphics.DpiX;

                // The DPI is truncated to an integer: 120 gives 1.25, while any unlisted value
                // such as 110 falls back to 1.
                switch ((int)dpi)
                {
                    case 96:
                        {
                            _dpiFactor = 1f;
                            break;
                        }

                    case 120:
                        {
                            _dpiFactor = 1.25f;
                            break;
                        }

                    case 144:
                        {
                            _dpiFactor = 1.5f;
                            break;
                        }

                    case 192:
                        {
                            _dpiFactor = 2f;
                            break;
                        }

                    default:
                        {
                            _dpiFactor = 1f;
                            break;
                        }
                }
            }

            return _dpiFactor;
        }
    }
}
