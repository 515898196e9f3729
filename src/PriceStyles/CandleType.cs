/*
 * Candle direction: up, down, or no change.
 */
namespace JalvaDor.PriceStyles {
    public enum CandleType {
        Up,
        Down,
        NoChange
    }
}
