/*
 * Builds the Machines array from an array of nested dictionaries, one SkuManiaMachineData per
 * element and in the same order.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SkuManiaMachinesDto : IFastDeserializable
    {
        public SkuManiaMachineData[] Machines;

        public void Deserialize(IDictionary<string, object> data)
        {
            // The value must be an actual IDictionary<string, object>[]; a list, or an object[]
            // holding dictionaries, makes the cast throw. An empty array yields an empty Machines.
            var machinesData = (IDictionary<string, object>[])data["Machines"];
            Machines = new SkuManiaMachineData[machinesData.Length];
            for (var i = 0; i < machinesData.Length; ++i)
            {
                var machine = new SkuManiaMachineData();
                machine.Deserialize(machinesData[i]);
                Machines[i] = machine;
            }
        }
    }
}
