/*
 * Internal bottom and top kinds of a zig-zag point, each with a culture key.
 */
namespace JalvaDor.Indicators.ZigZag {
	internal enum ZigZagType {
		[CultureEnum("ZIGZAG_TYPE_BOTTOM")]
		Bottom,
		[CultureEnum("ZIGZAG_TYPE_TOP")]
		Top
	}
}
