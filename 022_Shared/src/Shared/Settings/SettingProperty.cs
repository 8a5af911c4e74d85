/*
 * Wraps a value that may be unset: reading Value before any assignment throws, while setting
 * raises ValueChanged on the first assignment and afterwards only when EqualityComparer<T>.Default
 * finds the value different.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Settings
{
	public class SettingProperty<T>
	{
		private T _value;

		public event Action<T> ValueChanged = delegate
		{
		};

		public SettingProperty() {
		}

		public SettingProperty(T value) {
			HasValue = true;
			_value = value;
		}

		public T Value {
			get {
				if (!HasValue) {
					throw new InvalidOperationException("Property must have a value.");
				}
				return _value;
			}
			set {
				if (HasValue && EqualityComparer<T>.Default.Equals(_value, value)) {
					return;
				}
				HasValue = true;
				_value = value;
				ValueChanged(value);
			}
		}

		public T GetValueOrDefault(T defaultValue = default(T)) {
			if (!HasValue) {
				return defaultValue;
			}
			return Value;
		}

		public bool HasValue { get; private set; }

		/// <summary>
		/// Reads the field without the HasValue check, so an unset property converts to default(T).
		/// </summary>
		public static implicit operator T(SettingProperty<T> property) {
			return property._value;
		}
	}
}
