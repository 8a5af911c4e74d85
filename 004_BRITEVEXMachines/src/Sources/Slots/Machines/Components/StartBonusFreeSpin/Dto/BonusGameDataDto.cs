/*
 * Request payload for starting a bonus free spin, read from a dictionary by key. A missing key
 * throws, and the int fields must hold boxed int values for the casts to succeed.
 */
namespace BRITEVEX.Machines.Slots.Components.StartBonusFreeSpin.Dto
{
    #region

    using System.Collections.Generic;
    using global::EventBus.Events.Data;

    #endregion

    public class BonusGameDataDto : IFastDeserializable
    {
        public string Guid;
        public int SkinId;
        public string Type;
        public int LaunchMode;

        public void Deserialize(IDictionary<string, object> data)
        {
            this.Guid = (string)data["Guid"];
            this.SkinId = (int)data["SkinId"];
            this.Type = (string)data["Type"];
            this.LaunchMode = (int)data["LaunchMode"];
        }
    }
}
