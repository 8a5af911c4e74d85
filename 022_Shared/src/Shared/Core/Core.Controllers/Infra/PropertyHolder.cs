/*
 * Stores values keyed by type or name, each behind a getter, and falls back to a parent holder
 * when a key is missing. Setting a key replaces any earlier entry, wraps the value in a lazily
 * cached getter and then raises PropertySet. The lock guards only the dictionary; getters are
 * invoked outside it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Core.Controllers.Infra
{
	public class PropertyHolder
	{
		private readonly object _lock = new object();
		private readonly Dictionary<object, Func<object>> _propertyGetters = new Dictionary<object, Func<object>>();
		public PropertyHolder ParentPropertyHolder;

		/// <summary>
		/// Fires when any new props are set.
		/// </summary>
		public event Action<PropertyDispatchEvent> PropertySet = a => { };

		/// <summary>
		/// Lookup walks the parent chain recursively until some holder has the key, so a local
		/// entry hides a parent's; the cast throws InvalidCastException if the stored value is not
		/// a T.
		/// </summary>
		private bool InternalTryGet<T>(object key, out T result)
		{
			Func<object> func;
			bool found;
			lock (this._lock)
				found = this._propertyGetters.TryGetValue(key, out func);
			if (found)
			{
				result = (T) func();
				return true;
			}
			else
			{
				if (this.ParentPropertyHolder != null && this.ParentPropertyHolder.InternalTryGet<T>(key, out result))
					return true;
				result = default(T);
				return false;
			}
		}

		public bool TryGet<T>(Type type, out T result)
		{
			return this.InternalTryGet<T>(type, out result);
		}

		public T Get<T>()
		{
			return this.Get<T>(typeof (T));
		}

		public T Get<T>(Type type)
		{
			T result;
			if (!this.TryGet<T>(type, out result))
				throw new KeyNotFoundException(string.Format("No property with type {0} exported", type));
			return result;
		}

		public T Get<T>(string name)
		{
			T result;
			if (!this.TryGet<T>(name, out result))
				throw new KeyNotFoundException(string.Format("No proerty with name {0} exported", name));
			return result;
		}

		public bool TryGet<T>(string name, out T result)
		{
			return this.InternalTryGet<T>(name, out result);
		}

		public void Set<T>(T instance)
		{
			this.Set<T>(typeof (T), instance);
		}

		public void Set<T>(Type type, T instance)
		{
			this.InternalSetProperty(type, () => instance, true, true);
		}

		public void Set<T>(string name, T instance)
		{
			this.InternalSetProperty(name, () => instance, true, true);
		}

		/// <summary>
		/// Registers the object under every interface its runtime type implements, not under its
		/// own type, raising PropertySet once per interface.
		/// </summary>
		public void SetAsImplementedInterfaces<T>(T o)
		{
			foreach (Type interfaceType in o.GetType().GetTypeInfo().ImplementedInterfaces)
				this.Set<T>(interfaceType, o);
		}

		private void InternalSetProperty(object key, Func<object> factoryMethod, bool @override, bool singleInstance)
		{
			lock (this._lock)
			{
				if (!@override && this._propertyGetters.ContainsKey(key))
					throw new InvalidOperationException();
				// With singleInstance the factory runs on the first get and its result is cached;
				// a null result is not cached, so the factory runs again next time. Every caller
				// in this class passes true for both flags.
				if (singleInstance)
				{
					object instance = null;
					this._propertyGetters[key] = () =>
					{
						if (instance == null)
							instance = factoryMethod();
						return instance;
					};
				}
				else
					this._propertyGetters[key] = factoryMethod;
			}
			this.PropertySet(new PropertyDispatchEvent(key));
		}
	}
}
