/*
 * Hands out one SettingProperty per key, looking first in its cache, then in the storage, and only
 * then creating a new one. Every property it makes writes each changed value back to storage
 * through ValueChanged, so callers change settings just by assigning Value.
 */
using System.Collections.Generic;
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.Settings
{
	public abstract class PropertyProvider
	{
		private readonly IKeyValueStorage _storage;
		private readonly Dictionary<string, object> _keyToProperty = new Dictionary<string, object>();

		protected PropertyProvider(IKeyValueStorage storage) {
			_storage = storage;
		}

		public SettingProperty<T> GetProperty<T>(string key) {
			return GetExistingProperty<T>(key) ?? CreateEmptyProperty<T>(key);
		}

		public SettingProperty<T> GetProperty<T>(string key, T defaultValue) {
			return GetExistingProperty<T>(key) ?? CreateStoredProperty(key, defaultValue);
		}

		private SettingProperty<T> GetExistingProperty<T>(string key) {
			object obj;
			if (_keyToProperty.TryGetValue(key, out obj)) {
				// Throws InvalidCastException if the key was first requested with a different T.
				return (SettingProperty<T>)obj;
			}
			if (_storage.IsSet(key)) {
				// Loaded through the value constructor, which raises no event, so reading a stored
				// value does not write it back.
				T value = _storage.Get(key, default(T));
				SettingProperty<T> settingProperty = new SettingProperty<T>(value);
				settingProperty.ValueChanged += delegate(T val)
				{
					_storage.Put(key, val);
				};
				_keyToProperty[key] = settingProperty;
				return settingProperty;
			}
			return null;
		}

		private SettingProperty<T> CreateEmptyProperty<T>(string key) {
			SettingProperty<T> settingProperty = CreateAndSubscribe<T>(key);
			_keyToProperty[key] = settingProperty;
			return settingProperty;
		}

		private SettingProperty<T> CreateStoredProperty<T>(string key, T value) {
			SettingProperty<T> settingProperty = CreateAndSubscribe<T>(key);
			// Runs after subscribing, so this default is written to storage at once; with
			// GetProperty(key) no write happens until the first assignment.
			settingProperty.Value = value;
			return settingProperty;
		}

		private SettingProperty<T> CreateAndSubscribe<T>(string key) {
			SettingProperty<T> settingProperty = new SettingProperty<T>();
			settingProperty.ValueChanged += delegate(T val)
			{
				_storage.Put(key, val);
			};
			_keyToProperty[key] = settingProperty;
			return settingProperty;
		}
	}
}
