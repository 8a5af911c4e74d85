/*
 * Holds the payload of a won social bonus; Deserialize fills five fields by name, and
 * CheatController reads only BonusType from it.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Cheat.Contracts
{
    public class SocialBonusWonDto :  IFastDeserializable
    {
        public string UserId;
        public string UserName;
        public string[] UserInSlotIds;
        public int Waiting;
        public string BonusType;

        public void Deserialize(IDictionary<string, object> data)
        {
            UserId = (string) data[nameof(UserId)];
            UserName = (string) data[nameof(UserName)];
            Waiting = (int) data[nameof(Waiting)];
            BonusType = (string) data[nameof(BonusType)];
            // The value is cast directly, so the event must carry a string[] and not another list
            // type.
            UserInSlotIds = (string[]) data[nameof(UserInSlotIds)];
        }
    }
}
