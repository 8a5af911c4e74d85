/*
 * Converts machine-update command parameters to and from event data, using the same three keys in
 * both directions.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class UpdateMachinesByTypeCommandParams : IFastDeserializable, IFastSerializable
    {
        public string MachineType;
        public bool WithRetry;
        public int TimeoutSeconds;

        /// <summary>
        /// WithRetry must be a boxed bool and TimeoutSeconds a boxed int, while MachineType may be
        /// null. Output from Serialize passed back in restores all three fields.
        /// </summary>
        public void Deserialize(IDictionary<string, object> data)
        {
            MachineType = (string)data["MachineType"];
            WithRetry = (bool)data["WithRetry"];
            TimeoutSeconds = (int)data["TimeoutSeconds"];
        }

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "MachineType", MachineType},
                { "WithRetry", WithRetry},
                { "TimeoutSeconds", TimeoutSeconds},
            };
            return result;
        }
    }
}
