/*
 * Event-bus response holding an album config and an array of set states, both serialized as nested
 * dictionaries. Deserialize builds a fresh config and one AlbumSetState per entry, keeping the
 * original order.
 */
using System.Collections.Generic;
using System.Linq;
using EventBus.Events.Data;

namespace BRITEVEX.ShinyWand.Contracts
{
    public class AlbumStateAndConfigResponse : IFastDeserializable, IFastSerializable
    {
        public AlbumConfigResponse Config;
        public AlbumSetState[] Sets;

        public void Deserialize(IDictionary<string, object> data)
        {
            Config = new AlbumConfigResponse();
            Config.Deserialize((IDictionary<string, object>) data["Config"]);

            // The cast needs the value to be an array of dictionaries; a list or object array
            // would fail the cast.
            var setsData = (IDictionary<string, object>[])data["Sets"];
            Sets = new AlbumSetState[setsData.Length];
            for (var i = 0; i < setsData.Length; i++)
            {
                var set = new AlbumSetState();
                set.Deserialize(setsData[i]);
                Sets[i] = set;
            }
        }

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>()
            {
                {"Config", Config.Serialize()},
                {"Sets", Sets.Select(f => f.Serialize()).ToArray()}
            }; ;
        }
    }
}
