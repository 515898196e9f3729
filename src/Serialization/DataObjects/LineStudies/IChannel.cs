/*
 * Serialized channel settings: left and right extension flags and a band price.
 */
namespace JalvaDor.Serialization.DataObjects.LineStudies {
    public interface IChannel {
        bool ExtendLeft { get; set; }
        bool ExtendRight { get; set; }
        double BandPrice { get; set; }
    }
}
