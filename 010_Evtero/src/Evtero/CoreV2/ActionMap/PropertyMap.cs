/*
 * Collects the property holders of one component type under unique names, letting callers test for
 * a name, fetch typed or untyped holders, and enumerate them. The constructor is internal, so maps
 * are built only within the assembly.
 */
using System;
using System.Collections.Generic;

namespace Evtero
{
	public class PropertyMap
	{
		/// <summary>
		/// Only recorded; Register does not check its T against this type.
		/// </summary>
		private System.Type type;
		private Dictionary<string, IPropertyHolder> dictionary = new Dictionary<string, IPropertyHolder>();
		
		internal PropertyMap(System.Type type)
		{
			this.type = type;
		}
		
		public System.Type Type
		{
			get{ return this.type; }
		}
	
		public bool ContainsProperty(string name)
		{
			return this.dictionary.ContainsKey(name);
		}
		
		public IPropertyHolder<U> GetPropertyHolder<U>(string name)
		{
			IPropertyHolder ph;
			this.dictionary.TryGetValue(name, out ph);
			// Null when the name is missing or when the holder's value type is not U.
			return ph as IPropertyHolder<U>;
		}
		
		public IPropertyHolder GetPropertyHolder(string name)
		{
			IPropertyHolder ph;
			this.dictionary.TryGetValue(name, out ph);
			return ph;
		}
		
		
		// get all registered properties names
		public IEnumerable<string> PropertyList
		{
			get
			{
				// A live view of the keys, not a copy; registering while it is enumerated makes
				// the enumerator throw InvalidOperationException.
				return this.dictionary.Keys;
			}
		}
		
		// get all registered property holders by name
		public IEnumerable<KeyValuePair<string, IPropertyHolder>> PropertyHolders
		{
			get
			{
				return this.dictionary;
			}
		}
		
		// register a property defined in component type T
		public void Register<T,U>(string name, Action<T,U> setter, Func<T,U> getter, U defaultValue = default(U))
			where T : ReflectComponent
		{
			// A duplicate name throws ArgumentException from Dictionary.Add.
			this.dictionary.Add(name, new PropertyHolder<T,U>(setter, getter, defaultValue) );
		}
	}
}
