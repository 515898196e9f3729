/*
 * Holds named jobs, each an action with an interval, and lets callers switch one on or off by
 * name; a taken name throws, while an unknown name is ignored.
 */
namespace App.Scheduling
{
    using System;
    using System.Collections.Generic;

    internal class JobScheduler
    {
        /// <summary>
        /// Maps each job name to its entry; names stay unique because Register refuses duplicates.
        /// </summary>
        private readonly Dictionary<string, JobEntry> m_TaskTemp;

        public JobScheduler()
        {
            m_TaskTemp = new Dictionary<string, JobEntry>();
        }

        /// <summary>
        /// 增加一个
        /// </summary>
        /// <param name="name"></param>
        /// <param name="action"></param>
        /// <param name="interval"></param>
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Register(string name, Action action, int interval)
        {
            // Throws instead of letting the indexer write below overwrite the earlier job.
            if (m_TaskTemp.ContainsKey(name)) throw new ArgumentException(Labels.LabelFormats.Lookup(26268));

            m_TaskTemp[name] = new JobEntry(action, interval);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Disable(string name)
        {
            // An unknown name is skipped silently, unlike Register, which throws.
            if (!m_TaskTemp.ContainsKey(name)) return;
            m_TaskTemp[name].SetEnabled(false);
        }

        // 继续
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Enable(string name)
        {
            // Like Disable, this does nothing for an unregistered name.
            if (!m_TaskTemp.ContainsKey(name)) return;
            m_TaskTemp[name].SetEnabled(true);
        }
    }
}
