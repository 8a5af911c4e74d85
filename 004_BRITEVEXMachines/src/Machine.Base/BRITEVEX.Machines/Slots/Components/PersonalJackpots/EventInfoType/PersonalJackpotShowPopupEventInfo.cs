/*
 * Event data for a personal jackpot win popup. PersonalJackpotShowPopupCommandBuilder uses GameId
 * to pick its config entry, PersonalJackpotId to build the scene path and WonValue for the amount
 * shown.
 */
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.PersonalJackpots.API;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots.EventInfoType
{
    public class PersonalJackpotShowPopupEventInfo : IShowPopupEventInfo, IEventData
    {
        public readonly string PersonalJackpotId;
        public readonly PersonalJackpotsType WonValue;
        public readonly int GameId;
        public readonly object AdditionalData;

        public PersonalJackpotShowPopupEventInfo(string id, PersonalJackpotsType value, int gameId, object additionalData = null)
        {
            PersonalJackpotId = id;
            WonValue = value;
            GameId = gameId;
            AdditionalData = additionalData;
        }
    }
}
