/*
 * Packs a trigger name with a nested resource identifier that is serialized as its own dictionary;
 * Serialize throws if Identifier is null.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Machines.Contracts
{
	public class TriggerDto : IFastSerializable
	{
		public ArtEngineIdDto Identifier;

		public string Trigger;

		public IDictionary<string, object> Serialize()
		{
			return new Dictionary<string, object>
			{
				{
					"Identifier",
					Identifier.Serialize()
				},
				{
					"Trigger",
					Trigger
				}
			};
		}
	}
}
