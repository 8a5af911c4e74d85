using System;
using System.Collections.Generic;
using System.Reflection;

namespace Evtero.Graphics.RenderFilters
{
	public static class InterfaceHelper
	{
		// The effect interfaces a requested type stands for: the type itself when it is an interface, and the
		// interfaces it inherits, less those every effect has (the ones baseType implements).
		public static IEnumerable<Type> ExcludeBaseInterfaces(Type baseType, Type type)
		{
			HashSet<Type> result = new HashSet<Type>();
			TypeInfo typeInfo = type.GetTypeInfo();
			if (typeInfo.IsInterface)
			{
				result.Add(type);
			}
			result.UnionWith(typeInfo.ImplementedInterfaces);
			result.ExceptWith(baseType.GetTypeInfo().ImplementedInterfaces);
			if (result.Contains(baseType))
			{
				result.Remove(baseType);
			}
			return result;
		}
	}
}
