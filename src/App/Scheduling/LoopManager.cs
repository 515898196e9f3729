/*
 * Keeps named loop jobs, each held as a JobEntry with its action and interval, and turns each
 * one's enabled flag on or off by id.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace App.Scheduling
{
    class LoopManager
    {
        private readonly Dictionary<String, JobEntry> loops;
        public void Register(String id, Action action, Int32 interval)
        {
            // A duplicate id throws here, while Enable and Disable silently ignore an id that was
            // never registered.
            if (this.loops.ContainsKey(id)) throw new ArgumentException("Loop with id=" + id + " already exists.");
            this.loops[id] = new JobEntry(action, interval);
        }
        public void Disable(String id) { if (!this.loops.ContainsKey(id)) return; this.loops[id].SetEnabled(false); }
        public void Enable(String id) { if (!this.loops.ContainsKey(id)) return; this.loops[id].SetEnabled(true); }
        public LoopManager()
        {
            this.loops = new Dictionary<String, JobEntry>();
        }
    }
}
