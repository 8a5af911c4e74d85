/*
 * Hands out one SettingProperty per key, loaded lazily from the key-value storage and cached for
 * later calls. Every ValueChanged on a handed-out property writes the new value back to storage
 * under its key.
 */
using Core.Settings;
using Core.Utils;

namespace SYDENOR.Common.Settings
{
    public abstract class PropertyProvider : ISettingsProvider
    {
        readonly IKeyValueStorage _storage;
        /// <summary>
        /// Keyed by name only, so a key must always be requested with the same T; a different T
        /// makes the cast in GetExistingProperty throw InvalidCastException.
        /// </summary>
        readonly ConcurrentDictionary<string, object> _keyToProperty = new ConcurrentDictionary<string, object>();

        protected PropertyProvider(IKeyValueStorage storage)
        {
            _storage = storage;
        }

        public SettingProperty<T> GetProperty<T>(string key)
        {
            // When nothing is cached or stored, the property comes from the parameterless
            // SettingProperty constructor, and nothing is written to storage until its value
            // changes.
            return GetExistingProperty<T>(key) ?? CreateEmptyProperty<T>(key);
        }

        public SettingProperty<T> GetProperty<T>(string key, T defaultValue)
        {
            // A cached or stored value wins over defaultValue; the default is used only for an
            // absent key and is assigned after the write-through handler is attached.
            return GetExistingProperty<T>(key) ?? CreateStoredProperty(key, defaultValue);
        }

        /// <summary>
        /// Looks in the cache first, then in storage; a stored value is wrapped, subscribed and
        /// cached, and null means neither had the key.
        /// </summary>
        SettingProperty<T> GetExistingProperty<T>(string key)
        {
            object value;
            if (_keyToProperty.TryGetValue(key, out value))
            {
                return (SettingProperty<T>)value;
            }

            T storedValue;
            if (_storage.TryGet(key, out storedValue))
            {
                SettingProperty<T> settingProperty = new SettingProperty<T>(storedValue);
                settingProperty.ValueChanged += (val) =>
                {
                    _storage.Put(key, val);
                };

                _keyToProperty[key] = settingProperty;
                return settingProperty;
            }

            return null;
        }

        SettingProperty<T> CreateEmptyProperty<T>(string key)
        {
            SettingProperty<T> settingProperty = CreateAndSubscribe<T>(key);
            _keyToProperty[key] = settingProperty;

            return settingProperty;
        }

        SettingProperty<T> CreateStoredProperty<T>(string key, T value)
        {
            SettingProperty<T> settingProperty = CreateAndSubscribe<T>(key);
            settingProperty.Value = value;

            return settingProperty;
        }

        SettingProperty<T> CreateAndSubscribe<T>(string key)
        {
            SettingProperty<T> settingProperty = new SettingProperty<T>();
            settingProperty.ValueChanged += (val) => _storage.Put(key, val);
            _keyToProperty[key] = settingProperty;

            return settingProperty;
        }
    }
}
