/*
 * Packs a launch source and a machine id into a dictionary keyed by name, with the int id stored
 * boxed as an object.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Machines.Contracts
{
	public class SocialLiftOpenRoomDto : IFastSerializable
	{
		public string LaunchSource;

		public int MachineId;

		public IDictionary<string, object> Serialize()
		{
			return new Dictionary<string, object>
			{
				{
					"LaunchSource",
					LaunchSource
				},
				{
					"MachineId",
					MachineId
				}
			};
		}
	}
}
