/*
 * Fills six icon parameters from event data, reading one key per field name.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SagaLobbyIconParameters : IFastDeserializable
    {
        public long TTL;
        public string AssetId;
        public string ImageAssetKey;
        public string TitleAssetKey;
        public bool IsTimerVisible;
        public int NavigationTarget;

        /// <summary>
        /// Value fields are unboxed, so TTL must arrive as a boxed long, IsTimerVisible as a bool
        /// and NavigationTarget as an int, and none of them may be null. The string fields accept
        /// null.
        /// </summary>
        public void Deserialize(IDictionary<string, object> data)
        {
            TTL = (long)data["TTL"];
            AssetId = (string)data["AssetId"];
            ImageAssetKey = (string)data["ImageAssetKey"];
            TitleAssetKey = (string)data["TitleAssetKey"];
            IsTimerVisible = (bool)data["IsTimerVisible"];
            NavigationTarget = (int)data["NavigationTarget"];
        }
    }
}
