/*
 * Carries a data-correction administrative message: exchange, ticker and symbol strings plus an
 * optional end-of-day flag, each settable with no checks.
 */
using JalvaDor.Interfaces;

namespace JalvaDor.Interfaces.AdministrativeMessages
{
     public class DataCorrection : IAdministrativeMessage
     {
        private string _ticker;

        public string Exchange { get; set; }

        public string Ticker
        {
            get { return _ticker; }
            set { _ticker = value; }
        }

        private string _symbol;
        public string Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        /// <summary>
        /// Being nullable, the flag has three states: null until it is set, then true or false.
        /// </summary>
        private bool? _endOfDay;
        public bool? EndOfDay
        {
            get { return _endOfDay; }
            set { _endOfDay = value; }
        }
     }
}
