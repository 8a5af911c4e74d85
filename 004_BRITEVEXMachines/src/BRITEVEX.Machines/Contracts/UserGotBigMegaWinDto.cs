/*
 * Packs the win-type string into a single-entry dictionary keyed by the field name.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Machines.Contracts
{
	public class UserGotBigMegaWinDto : IFastSerializable
	{
		public string WinType;

		public IDictionary<string, object> Serialize()
		{
			return new Dictionary<string, object>
			{
				{
					"WinType",
					WinType
				}
			};
		}
	}
}
