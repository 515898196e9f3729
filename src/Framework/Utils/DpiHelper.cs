/*
 * Computes and caches the ratio of the screen's horizontal DPI to 96 through GDI+.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Effects;

namespace JalvaDor.Framework.Utils
{
	internal class DpiHelper
	{
		private static double _dpiScale;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double GetDpiScale()
		{
			// Zero means "not yet computed"; for example, DpiX 144 gives 1.5.
			if (_dpiScale == 0)
			{
				using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
				{
					_dpiScale = g.DpiX / 96.0;
				}
			}
			return _dpiScale;
		}
	}
}
