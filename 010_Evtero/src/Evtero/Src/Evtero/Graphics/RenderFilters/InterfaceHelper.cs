/*
 * Lists the interfaces a type adds beyond a base type: the type itself when it is an interface,
 * plus its implemented interfaces, minus the base's interfaces and the base itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Evtero.Graphics.RenderFilters
{
	public static class InterfaceHelper
	{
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
