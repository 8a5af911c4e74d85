/*
 * Holds one machine entry, unboxing AssetId and MachineId as ints from keys with the same names.
 * SkuManiaMachinesDto creates one of these per array element.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SkuManiaMachineData : IFastDeserializable
    {
        public int AssetId;
        public int MachineId;

        public void Deserialize(IDictionary<string, object> data)
        {
            AssetId = (int)data["AssetId"];
            MachineId = (int)data["MachineId"];
        }
    }
}
