/*
 * Immutable pair of event name and type; EventComparer supplies its equality.
 */
using System;

namespace Evtero.SceneV2
{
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
