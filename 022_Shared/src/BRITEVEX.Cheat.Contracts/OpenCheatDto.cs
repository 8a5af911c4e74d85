/*
 * Carries the game id sent with an open-panel request; Deserialize reads it from the event
 * dictionary by field name.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Cheat.Contracts
{
    public class OpenCheatDto : IFastDeserializable
    {
        public string GameId;

        public void Deserialize(IDictionary<string, object> data)
        {
            GameId = (string)data[nameof(GameId)];
        }
    }
}
