/*
 * Round-trips machineId under the lower-case key "machineId", which both methods must keep
 * identical. Deserialize unboxes the value, so it must arrive as a boxed int.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class MfeMachineSkuData : IFastDeserializable, IFastSerializable
    {
        public int machineId;

        public void Deserialize(IDictionary<string, object> data)
        {
            machineId = (int)data["machineId"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "machineId", machineId},
            };
            return result;
        }
    }
}
