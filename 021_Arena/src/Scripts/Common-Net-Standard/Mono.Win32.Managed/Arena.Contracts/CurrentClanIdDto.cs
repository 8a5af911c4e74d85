/*
 * Reads ClanId from the event-data key "ClanId". A null value stays null; a non-string value
 * throws InvalidCastException.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class CurrentClanIdDto : IFastDeserializable
    {
        public string ClanId;

        public void Deserialize(IDictionary<string, object> data)
        {
            ClanId = (string)data["ClanId"];
        }
    }
}
