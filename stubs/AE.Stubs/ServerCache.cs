// Stands in for the host platform's assembly AE.BroadcastNext.Core (namespace
// AE.BroadcastNext.Core): its cache of the trading server's clock, which the host keeps current.
using System;

namespace AE.BroadcastNext.Core
{
    public class ServerCache
    {
        public static ServerCache Instance { get; } = new ServerCache();

        /// <summary>
        /// The server's time as the host last set it; DateTime.MinValue while it is not known.
        /// </summary>
        public DateTime ServerTime { get; set; } = DateTime.MinValue;
    }
}
