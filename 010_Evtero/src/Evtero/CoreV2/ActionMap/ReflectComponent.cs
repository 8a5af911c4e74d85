using System;
using System.Reflection;

namespace Evtero
{
	/// <summary>
	/// A component whose type publishes named properties and methods (its PropertyMap and MethodMap), so that
	/// resources and actions can set and call them by name.
	/// </summary>
	public abstract class ReflectComponent
	{
		private static readonly MethodMap EmptyMethodMap = new MethodMap();

		private PropertyMap _ownPropertyMap;

		/// <summary>
		/// The map of type T, filled by the RegisterProperties of a prototype made with T's parameterless constructor.
		/// </summary>
		public static PropertyMap CreatePropertyMap<T>() where T : ReflectComponent
		{
			var map = new PropertyMap<T>();
			var type = typeof(T);
			if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				((ReflectComponent)Activator.CreateInstance(type, true)).RegisterProperties(map);
			return map;
		}

		/// <summary>
		/// The method map of type T, filled by the RegisterMethods of a prototype made with T's parameterless constructor.
		/// </summary>
		public static MethodMap CreateMethodMap<T>() where T : ReflectComponent
		{
			var map = new MethodMap();
			var type = typeof(T);
			if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				((ReflectComponent)Activator.CreateInstance(type, true)).RegisterMethods(map);
			return map;
		}

		public PropertyMap PropertyMap
		{
			get { return GetPropertyMap(); }
		}

		public MethodMap MethodMap
		{
			get { return GetMethodMap(); }
		}

		/// <summary>
		/// The map of the component's type; a type with properties returns its static map.
		/// </summary>
		protected virtual PropertyMap GetPropertyMap()
		{
			return _ownPropertyMap ?? (_ownPropertyMap = new PropertyMap(GetType()));
		}

		/// <summary>
		/// Registers the type's properties (after its base type's, by calling base) in the map of its type.
		/// </summary>
		protected virtual void RegisterProperties(PropertyMap map)
		{
		}

		protected virtual MethodMap GetMethodMap()
		{
			return EmptyMethodMap;
		}

		/// <summary>
		/// Registers the type's methods (after its base type's, by calling base) in the method map of its type.
		/// </summary>
		protected virtual void RegisterMethods(MethodMap map)
		{
		}
	}
}
