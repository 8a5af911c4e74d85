/*
 * Reads one boolean from an event payload; a missing key throws and a non-bool value fails the
 * cast.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Machines.Slots.Components.PetBook.ModulesReferences.Dto
{
	public class AvailablePriceDto : IFastDeserializable
	{
        public bool ContainsAvailablePrice;

		public void Deserialize(IDictionary<string, object> data)
		{
			ContainsAvailablePrice = (bool)data["ContainsAvailablePrice"];
		}
	}
}
