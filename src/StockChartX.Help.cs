using System;

namespace JalvaDor
{
    /// <summary>
    /// The help belongs to the host: the chart's dialogs and tools ask it for a topic.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// The user asked for the help on a topic (<see cref="OpenHelp"/>); the host shows it.
        /// </summary>
        public event EventHandler<HelpRequestEventArgs> HelpRequested;

        public void OpenHelp(string topic, int index = 0)
        {
            var handler = HelpRequested;
            if (handler != null)
            {
                handler(this, new HelpRequestEventArgs(topic, index));
            }
        }
    }

    /// <summary>
    /// A help topic, and the place in it, that the user asked for.
    /// </summary>
    public class HelpRequestEventArgs : EventArgs
    {
        public HelpRequestEventArgs(string topic, int index)
        {
            Topic = topic;
            Index = index;
        }

        public string Topic { get; private set; }

        public int Index { get; private set; }
    }
}
