using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaDor.UserSettings.Defaults
    {
    /// <summary>
    /// Represents common storage for user and system settings.
    /// Provides common events for tracking dependent objects about updads.
    /// </summary>
    /// <typeparam name="TKey"> Bars range enum. </typeparam>
    /// <typeparam name="TValue"> Custom settings object. </typeparam>
    public class DefaultSettings<TKey, TValue> where TKey : struct where TValue : class
        {
        /// <summary>
        /// Maps a value to its range key; LoadUser and LoadSystemDefault rely on it, while Set and
        /// Reset take the key directly.
        /// </summary>
        private readonly Func<TValue, TKey> _keySelector;
        /// <summary>
        /// One entry per key holds both the user and the system value, so a user value can be
        /// cleared without losing the system one.
        /// </summary>
        private readonly Dictionary<TKey, UserDefaultValuePair<TValue>> _internal = new Dictionary<TKey, UserDefaultValuePair<TValue>>();

        private event EventHandler<DefaultSettingsChangedEventArgs<TKey, TValue>> _settingsUpdated;

        /// <summary>
        /// Invokes when properties one of the properties changed.
        /// </summary>
        public event EventHandler<DefaultSettingsChangedEventArgs<TKey, TValue>> SettingsUpdated
            {
            add
                {
                _settingsUpdated += value;
                }
            remove
                {
                _settingsUpdated -= value;
                }
            }

        public DefaultSettings(Func<TValue, TKey> keySelector)
            {
            _keySelector = keySelector;
            }

        /// <summary>
        /// Returns a valid TValue, whether the user value is set or not.
        /// </summary>
        public TValue Get(TKey key)
            {
            // A key that was never loaded or set yields null rather than throwing.
            if (_internal.ContainsKey(key))
                {
                return _internal[key].ValidValue;
                }

            return default(TValue);
            }

        public TValue GetSystemDefault(TKey key)
            {
            if (_internal.ContainsKey(key))
                {
                return _internal[key].SystemDefault;
                }

            return default(TValue);
            }

        public IEnumerable<TValue> ToDefaultValuesList()
            {
        // Lazy query over the live dictionary; enumerating it after a Set or Load that adds a key
        // throws.
        return _internal.Values.Select(x => x.ValidValue);
            }

        public IEnumerable<TValue> ToAllUserValuesList()
            {
        // Keys holding only a system value are skipped, so the result can be shorter than the key
        // count.
        return _internal.Values.Where(allValues => allValues.User != null).Select(allValues => allValues.User);
            }

        /// <summary>
        /// Set the new user value.
        /// </summary>
        public void Set(TKey key, TValue value)
            {
            if (_internal.ContainsKey(key))
                {
                _internal[key].User = value;
                }
            else
                {
                // A user value set before any system default creates an entry whose SystemDefault
                // stays null until LoadSystemDefault runs.
                _internal.Add(key, new UserDefaultValuePair<TValue> { User = value });
                }

            // Raised even when the value equals the stored one; passing null here acts as a reset
            // but reports Updated.
            OnSettingsUpdated(new DefaultSettingsChangedEventArgs<TKey, TValue>(DefaultSettingsChangedType.Updated, key, value));
            }

        /// <summary>
        /// Allows to set a list of user values without raising an event.
        /// </summary>
        public void LoadUser(IList<TValue> values)
            {
            // Null is ignored here, unlike LoadSystemDefault, which throws on a null list.
            if (values != null)
                {
                foreach (TValue value in values)
                    {
                    // Two values with the same key leave the last one stored.
                    TKey key = _keySelector(value);

                    if (_internal.ContainsKey(key))
                        {
                        _internal[key].User = value;
                        }
                    else
                        {
                        _internal.Add(key, new UserDefaultValuePair<TValue> { User = value });
                        }
                    }
                }
            }

        /// <summary>
        /// Allows to set a list of system values without raising an event.
        /// </summary>
        public void LoadSystemDefault(IList<TValue> values)
            {
            foreach (TValue value in values)
                {
                TKey key = _keySelector(value);

                if (_internal.ContainsKey(key))
                    {
                    _internal[key].SystemDefault = value;
                    }
                else
                    {
                    _internal.Add(key, new UserDefaultValuePair<TValue> { SystemDefault = value });
                    }
                }
            }

        /// <summary>
        /// Reset the user value of the key and report the system value.
        /// </summary>
        public void Reset(TKey key)
            {
            if (_internal.ContainsKey(key))
                {
                // Only the user half is cleared; the entry stays, so HasDefaultSettings is still
                // true afterwards.
                _internal[key].User = default(TValue);
                }

            // Raised even for an unknown key, in which case the reported value is null.
            OnSettingsUpdated(new DefaultSettingsChangedEventArgs<TKey, TValue>(DefaultSettingsChangedType.Reseted, key, GetSystemDefault(key)));
            }

        /// <summary>
        /// Checks whether there are user settings.
        /// </summary>
        public bool HasUserSettings(TKey key)
            {
            if (_internal.ContainsKey(key))
                {
                return _internal[key].User != null;
                }

            return false;
            }

        /// <summary>
        /// Checks whether any values are stored for the key.
        /// </summary>
        public bool HasDefaultSettings(TKey key)
            {
            return _internal.ContainsKey(key);
            }

        /// <summary>
        /// Resets all user values to the system values and invokes only one event.
        /// </summary>
        public void ResetAll()
            {
            // Only values are changed, not keys, so writing through the indexer while enumerating
            // Keys does not throw.
            foreach (TKey key in _internal.Keys)
                {
                _internal[key].User = default(TValue);
                }

            // One event with no key and no value; listeners must reload every key.
            OnSettingsUpdated(new DefaultSettingsChangedEventArgs<TKey, TValue>(DefaultSettingsChangedType.AllReseted));
            }

        /// <summary>
        /// Clear all user and system values.
        /// </summary>
        public void Clear()
            {
            // Raises no event, so listeners keep any values they copied.
            _internal.Clear();
            }

        protected virtual void OnSettingsUpdated(DefaultSettingsChangedEventArgs<TKey, TValue> eventArgs)
            {
            if (_settingsUpdated != null)
                {
                // Listeners run synchronously on the calling thread, before Set, Reset or ResetAll
                // returns.
                _settingsUpdated(this, eventArgs);
                }
            }
        }

    public class DefaultSettingsChangedEventArgs<TKey, TValue> : EventArgs
        where TKey : struct
        where TValue : class
        {
        public DefaultSettingsChangedType ChangeType { get; private set; }

        public TKey? KeyChanged { get; private set; }

        public TValue NewValue { get; private set; }

        /// <summary>
        /// KeyChanged and NewValue stay null for AllReseted.
        /// </summary>
        public DefaultSettingsChangedEventArgs(DefaultSettingsChangedType changeType, TKey? keyChanged = null, TValue newValue = null)
            {
            ChangeType = changeType;
            KeyChanged = keyChanged;
            NewValue = newValue;
            }
        }
    }
