/*
 * Round-trips canCollect under the lower-case key "canCollect", matching the field. Deserialize
 * unboxes a bool, so a null or non-bool value throws, while Serialize output reads back unchanged.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class UserBonusMfeSlotSkuStartCollecting : IFastDeserializable, IFastSerializable
    {
        public bool canCollect;

        public void Deserialize(IDictionary<string, object> data)
        {
            canCollect = (bool)data["canCollect"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "canCollect", canCollect},
            };
            return result;
        }
    }
}
