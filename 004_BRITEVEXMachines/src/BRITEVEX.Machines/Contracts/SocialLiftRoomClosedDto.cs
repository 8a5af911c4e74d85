/*
 * Reads a start flag and a machine id from a dictionary; a missing key, or a value boxed as
 * another type, throws.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Machines.Contracts
{
	public class SocialLiftRoomClosedDto : IFastDeserializable
	{
		public bool StartGame;

		public int MachineId;

		public void Deserialize(IDictionary<string, object> data)
		{
			StartGame = (bool)data["StartGame"];
			MachineId = (int)data["MachineId"];
		}
	}
}
