/*
 * Binds a typed getter and setter for a property of component type T, exposed through
 * IPropertyHolder<U> both typed and as object. PropertyType pairs the value type with the id that
 * Type2Int.Default assigns it, computed once at construction.
 */
using System;

namespace Evtero
{
	public struct PropertyType
	{
		public Type Type;
		public int TypeId;
		
		public PropertyType(Type type, int typeId)
		{
			this.Type = type;
			this.TypeId = typeId;
		}
	}
	
	internal class PropertyHolder<T,U> : IPropertyHolder<U>
		where T : ReflectComponent
	{
		private PropertyType propertyType;
		private U defaultValue;
		private Action<T,U> setter;
		private Func<T,U> getter;
	
		public PropertyHolder(Action<T,U> setter, Func<T,U> getter, U defaultValue)
		{
			this.propertyType = new PropertyType(typeof(U), Type2Int.Default.GetId<U>());
			this.defaultValue = defaultValue;
			this.setter = setter;
			this.getter = getter;
		}
		
		public PropertyType PropertyType
		{
			get { return propertyType; }
		}
		
		public void Set(ReflectComponent instance, U value)
		{
			this.setter((T)instance, value);
		}
		
		public U Get(ReflectComponent instance)
		{
			return this.getter((T)instance);
		}
		
		public void SetObject(ReflectComponent instance, object value)
		{
			// For a value-type U a null value throws on the unboxing cast, and a value of another
			// type throws InvalidCastException.
			this.setter((T)instance, (U)value);
		}
		
		public object GetObject(ReflectComponent instance)
		{
			// Value-type results are boxed here.
			return this.getter((T)instance);
		}
		
		public object DefaultObject
		{
			get{ return this.defaultValue;}
		}
		
		public U DefaultValue
		{
			get{ return this.defaultValue;}
		}
	}
}
