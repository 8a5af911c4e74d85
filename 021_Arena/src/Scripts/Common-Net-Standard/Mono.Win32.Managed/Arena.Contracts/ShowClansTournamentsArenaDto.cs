/*
 * Serializes ClanId, TournamentId and ViewContextId into a new dictionary under their own names.
 * Null strings are written as null entries rather than left out, so readers always see all three
 * keys.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class ShowClansTournamentsArenaDto : IFastSerializable
    {
        public string ClanId;
        public string TournamentId;
        public string ViewContextId;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "ClanId", ClanId},
                { "TournamentId", TournamentId},
                { "ViewContextId", ViewContextId},
            };
            return result;
        }
    }
}
