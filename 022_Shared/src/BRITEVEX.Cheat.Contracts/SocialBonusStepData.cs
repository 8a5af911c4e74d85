/*
 * Holds one social bonus step from an event; Deserialize copies five entries keyed by field names,
 * and a missing key or a value of another type throws.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Cheat.Contracts
{
    public class SocialBonusStepData : IFastDeserializable
    {
        public string Type;
        public int RoundId;
        public string Data;
        public bool GameOver;
        public string[] PlayingUsers;
        
        public void Deserialize(IDictionary<string, object> data)
        {
            Type = (string) data[nameof(Type)];
            RoundId = (int) data[nameof(RoundId)];
            Data = (string) data[nameof(Data)];
            // CheatController treats true as the end of the bonus and closes its panel instead of
            // recording Type.
            GameOver = (bool) data[nameof(GameOver)];
            PlayingUsers = (string[]) data[nameof(PlayingUsers)];
        }
    }
}
