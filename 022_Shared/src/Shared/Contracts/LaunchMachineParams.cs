/*
 * Machine launch parameters read from an event-data dictionary.
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{

    public class LaunchMachineParams : IFastDeserializable
    {
        [Serialization("MachineId")]
        public Int32 MachineId;

        [Serialization("MachineLaunchSource")]
        public Int32 MachineLaunchSource;

        [Serialization("ContextId")]
        public string ContextId;

        [Serialization("OriginId")]
        public string OriginId;

        /// <summary>
        /// All four keys must exist. Both ints must be boxed as Int32 exactly, so a boxed long such
        /// as 5L throws InvalidCastException; the two strings may be null.
        /// </summary>
        public void Deserialize(IDictionary<string, object> data)
        {
            MachineId = (Int32)data["MachineId"];
            MachineLaunchSource = (Int32)data["MachineLaunchSource"];
            ContextId = (string)data["ContextId"];
            OriginId = (string)data["OriginId"];
        }
    }
}
