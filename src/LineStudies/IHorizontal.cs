/*
 * Settable price visibility and the horizontal placement of that price.
 */
namespace JalvaDor.LineStudies {
    public interface IHorizontal {
        bool PriceVisible { get; set; }
        HorizontalPosition HorizontalPricePosition { get; set; }
    }
}
