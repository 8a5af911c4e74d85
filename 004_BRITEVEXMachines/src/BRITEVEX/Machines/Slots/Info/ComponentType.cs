/*
 * Describes one component by its concrete type, the base type it stands for, an init callback,
 * alias types and config data; the explicit IComponentType members return the fields.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Bind;

namespace BRITEVEX.Machines.Slots.Info
{
	public class ComponentType : IComponentType
	{
		public Type Type;
		public Type BaseType;
		public Action<object> InitializeAction;
		/// <summary>
		/// Starts as an empty array rather than null; it is null only if a caller assigns null.
		/// </summary>
		public Type[] AliasTypes = System.Type.EmptyTypes;
		public Dictionary<string, object> ConfigData;

		public ComponentType(Type type, Type baseType, Action<object> initializeAction)
		{
			Type = type;
			BaseType = baseType;
			InitializeAction = initializeAction;
		}

		Type IComponentType.BaseType => BaseType;

		Type IComponentType.Type => Type;

		Type[] IComponentType.AliasTypes => AliasTypes;
	}
}
