/*
 * Carries the date-time and the direction of a request for more data.
 */
#region Using

using System;

#endregion Using

namespace JalvaDor
{
    public class RequireMoreDataEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }

        public DataDirection Direction { get; set; }
    }
}
