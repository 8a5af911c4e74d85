using System;

namespace BRITEVEX.Machines.Slots.Info
{
	public struct ComponentType
	{
		public Type Type;
		public Type BaseType;
		public Action<object> InitializeAction;

		public ComponentType(Type type, Type baseType, Action<object> initializeAction) : this()
		{
			Type = type;
			BaseType = baseType;
			InitializeAction = initializeAction;
		}
	}
}
