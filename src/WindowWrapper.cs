/*
 * Wraps a raw window handle in an IWin32Window so it can be passed wherever WinForms expects an
 * owner window; FromHandle builds a new wrapper on each call.
 */
using System;
using System.Windows.Forms;
using JalvaDor.Framework.Extensions;

namespace JalvaDor
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public IntPtr Handle
        {
            get
            {
                return _hwnd;
            }
        }

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public static IWin32Window FromHandle(IntPtr handle)
        {
            return new WindowWrapper(handle);
        }
    }
}
