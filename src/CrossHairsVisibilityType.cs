/*
 * Holds the WPF Visibility of the horizontal and vertical crosshair lines separately; both start
 * as Visible, the default value of the Visibility enum.
 */
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
namespace JalvaDor
{
	public class CrossHairsVisibilityType
	{
		public Visibility Horizontal
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get;
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set;
		}

		public Visibility Vertical
		{
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    get;
		    [MethodImpl(MethodImplOptions.NoInlining)]
		    set;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CrossHairsVisibilityType"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CrossHairsVisibilityType()
		{
			
		}
	}
}
