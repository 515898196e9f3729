/*
 * Read-only exchange, ticker and symbol strings that identify a message's instrument.
 */
namespace JalvaDor.Interfaces.AdministrativeMessages {
    public interface IAdministrativeMessage {
        string Exchange { get; }
        string Ticker { get; }
        string Symbol { get; }
    }
}
