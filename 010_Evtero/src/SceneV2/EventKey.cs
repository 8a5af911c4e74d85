using System;

namespace Evtero.SceneV2
{
	/// <summary>An event of a type by its name: the key under which StateMachineBuilder keeps the parameters of an
	/// action's event handler, looked up once per type and name.</summary>
	public struct EventKey
	{
		public readonly string Name;
		public readonly Type Type;

		public EventKey(string name, Type type)
		{
			Name = name;
			Type = type;
		}
	}
}
