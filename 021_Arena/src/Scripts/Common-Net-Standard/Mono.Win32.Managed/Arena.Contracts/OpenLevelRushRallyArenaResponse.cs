/*
 * Reads Result by unboxing a bool, so a null or non-bool value under "Result" throws.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class OpenLevelRushRallyArenaResponse : IFastDeserializable
    {
        public bool Result;

        public void Deserialize(IDictionary<string, object> data)
        {
            Result = (bool)data["Result"];
        }
    }
}
