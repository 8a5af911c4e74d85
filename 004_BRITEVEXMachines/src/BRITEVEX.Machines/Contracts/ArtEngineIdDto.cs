/*
 * Carries a resource tag and a resource path, and serializes them into a dictionary keyed by the
 * field names.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Machines.Contracts
{
	public class ArtEngineIdDto : IFastSerializable
	{
		public string ResourceTag;

		public string ResourcePath;

		public IDictionary<string, object> Serialize()
		{
			return new Dictionary<string, object>
			{
				{
					"ResourceTag",
					ResourceTag
				},
				{
					"ResourcePath",
					ResourcePath
				}
			};
		}
	}
}
