/*
 * Bit flags: Vertical|Horizontal gives 3, and All (-1) sets every bit.
 */
using System;
namespace JalvaDor.Framework.Types {
	[Flags]
	public enum Orientation {
		All			= -1,
		None		= 0x00,
		Vertical	= 0x01,
		Horizontal	= 0x02
	}
}
