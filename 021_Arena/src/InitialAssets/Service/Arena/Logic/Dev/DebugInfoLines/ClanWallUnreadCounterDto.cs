/*
 * Carries the total unread count, read from the TotalUnreadCount key of a deserialized dictionary
 * and cast directly to string.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class ClanWallUnreadCounterDto : IFastDeserializable
    {
        public string TotalUnreadCount;

        public void Deserialize(IDictionary<string, object> data)
        {
            TotalUnreadCount = (string) data["TotalUnreadCount"];
        }
    }
}
