/*
 * Mutable holder for a version number and creation, update and expiry timestamps.
 */
using System;

namespace Telemetry
{
    internal class RecordStamp
    {
        internal int Version { get; set; }

        internal DateTime Created { get; set; }

        internal DateTime Updated { get; set; }

        internal DateTime Expires { get; set; }
    }
}
