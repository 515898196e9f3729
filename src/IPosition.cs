/*
 * Exposes a read-only engine position and a settable bar reference.
 */
namespace JalvaDor
{
    public interface IPosition
    {
        EnginePosition EnginePosition { get; }

        BarReference BarReference { get; set; }
    }
}
