/*
 * Reads one social bonus id from an event dictionary, keyed by the field name, into a public
 * field.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Cheat.Contracts
{
    public class SocialBonusFinishData : IFastDeserializable
    {
        public string SocialBonusId;
        public void Deserialize(IDictionary<string, object> data)
        {
            SocialBonusId = (string)data[nameof(SocialBonusId)];
        }
    }
}
