/*
 * Base for components that expose property and method maps. The static Create methods build a map
 * for a type by making a throwaway instance through its parameterless constructor, public or not,
 * and letting that instance register into the map. Abstract types, and types without such a
 * constructor, get an empty map.
 */
using System;
using System.Reflection;

namespace Evtero
{
	public abstract class ReflectComponent
	{
		private static readonly MethodMap EmptyMethodMap = new MethodMap();

		private PropertyMap _ownPropertyMap;

		public static PropertyMap CreatePropertyMap<T>() where T : ReflectComponent
		{
			var map = new PropertyMap<T>();
			var type = typeof(T);
			// Activator with nonPublic true also reaches private constructors; the instance serves
			// only to call RegisterProperties and is then dropped.
			if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				((ReflectComponent)Activator.CreateInstance(type, true)).RegisterProperties(map);
			return map;
		}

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

		protected virtual PropertyMap GetPropertyMap()
		{
			// By default each instance creates its map on first access, from its runtime type, and
			// reuses it afterwards.
			return _ownPropertyMap ?? (_ownPropertyMap = new PropertyMap(GetType()));
		}

		protected virtual void RegisterProperties(PropertyMap map)
		{
		}

		protected virtual MethodMap GetMethodMap()
		{
			// By default every instance returns the same static empty map.
			return EmptyMethodMap;
		}

		protected virtual void RegisterMethods(MethodMap map)
		{
		}
	}
}
