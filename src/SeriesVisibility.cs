/*
 * Bit flags: All (7) combines Canvas, TableValues and Inspector, and Unknown is 0xFF.
 */
using System;
namespace JalvaDor {
	[Flags]
	public enum SeriesVisibility {
		Hidden = 0,
		Canvas	= 1,
		TableValues = 2,
		Inspector = 4,
		All = 0x00000007,
        Unknown = 0xFF
	}
}
