/*
 * The serialized form of a figure's child opacity and fill, with the fill held as a string.
 */
namespace JalvaDor.Serialization.DataObjects {
    public interface IFigure {
        double OpacityChild { get; set; }
        string FillChild { get; set; }
    }
}
