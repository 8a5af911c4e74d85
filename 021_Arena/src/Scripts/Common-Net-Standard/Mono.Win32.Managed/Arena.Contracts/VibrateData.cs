/*
 * Reads VibrateType as an int code from the key "VibrateType"; the value must be a boxed int.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class VibrateData : IFastDeserializable
    {
        public int VibrateType;

        public void Deserialize(IDictionary<string, object> data)
        {
            VibrateType = (int)data["VibrateType"];
        }
    }
}
