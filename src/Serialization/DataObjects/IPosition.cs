/*
 * Pairs an engine position with a bar reference, both settable.
 */
namespace JalvaDor.Serialization.DataObjects {
    public interface IPosition {
        BasePosition EnginePosition { get; set; }
        BarReference BarReference { get; set; }
    }
}
