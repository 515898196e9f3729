using System;
using System.Collections.Generic;

namespace StockChartXTech.Timers
{
    /// <summary>
    /// Maps string keys to timers that run an action after a locked time span; each key may be
    /// registered only once.
    /// </summary>
    internal class DelayedActionRegistry
    {
        private readonly Dictionary<string, DelayedActionTimer> _dictTimers;
        public DelayedActionRegistry()
        {
            _dictTimers = new Dictionary<string, DelayedActionTimer>();
        }
        /// <summary>
        /// Throws ArgumentException on a duplicate key instead of replacing the existing timer.
        /// </summary>
        public void AddToDictTimers(string keyOFV, Action processAction, int lockedTimeSpan)
        {
            if (_dictTimers.ContainsKey(keyOFV))
                throw new ArgumentException("_dictTimers has the key already");

            _dictTimers[keyOFV] = new DelayedActionTimer(processAction, lockedTimeSpan);
        }
        /// <summary>
        /// Unknown keys are ignored. This passes false to SetDisable, and EnableChanged passes
        /// true; callers depend on that mapping.
        /// </summary>
        public void DisableChanged(string keyOFV)
        {
            if (!_dictTimers.ContainsKey(keyOFV))
                return;
            _dictTimers[keyOFV].SetDisable(false);
        }
        public void EnableChanged(string keyOFV)
        {
            if (!_dictTimers.ContainsKey(keyOFV))
                return;
            _dictTimers[keyOFV].SetDisable(true);
        }
    }
}
