/*
 * Holds the symbol, exchange and ticker of a corporate-events administrative message as freely
 * settable strings.
 */
namespace JalvaDor.Interfaces.AdministrativeMessages
{
    public class CorporateEvents : IAdministrativeMessage
    {
        public string Symbol { get; set; }
        public string Exchange { get; set; }
        public string Ticker { get; set; }
    }
}
