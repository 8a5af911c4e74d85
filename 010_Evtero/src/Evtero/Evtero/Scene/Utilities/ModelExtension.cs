/*
 * Finds a runtime property, or else a field, of T named memberName and returns the Type from each
 * InterfaceTypeAttribute on it, including inherited ones. An unknown name yields an empty array.
 */
using System;
using System.Linq;
using System.Reflection;


namespace Evtero.Scene
{
	public static class ModelExtension
	{
		public static Type[] GetInterfaceTypes<T>(string memberName) where T : class
		{
			var type = typeof(T);
			var prop = ( from m in type.GetRuntimeProperties().Cast<MemberInfo>()
				.Concat(type.GetRuntimeFields())
				where m.Name == memberName
				select m ).FirstOrDefault();

			if (prop != null)
				return prop.GetCustomAttributes<InterfaceTypeAttribute>(true)
					.Select(a => a.Type).ToArray();

			return new Type[0];
		}
	}
}
