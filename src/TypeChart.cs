/*
 * Chart kind: main, indicator, or unknown.
 */
namespace JalvaDor {
    public enum TypeChart {
        Main,
        Indicator,
        Unknown
	}
}
