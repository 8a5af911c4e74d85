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
		// the newer generation's further services the component is registered as (SlotComponentsBase.SetAliases)
		public Type[] AliasTypes = System.Type.EmptyTypes;
		// the component's part of the machine's config (the data-driven slot's json), handed to InitData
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
