/*
 * Social-lift start request with a machine id, a launch source, an extra launch-source id and an
 * origin id, written as an event-data dictionary.
 */
using Evtero.Utils;
using System;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{

    public class StartSocialLiftDto : IFastSerializable
    {
        [Serialization("machineId")]
        public Int32 machineId;

        [Serialization("launchSource")]
        public Int32 launchSource;

        [Serialization("launchSourceAdditionalId")]
        public string launchSourceAdditionalId;

        [Serialization("originId")]
        public string originId;

        /// <summary>
        /// Keys are the lower-camel Serialization names, such as machineId rather than the
        /// MachineId used by LaunchMachineParams. Each call returns a fresh dictionary with four
        /// entries.
        /// </summary>
        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>
            {
                { "machineId", machineId },
                { "launchSource", launchSource },
                { "launchSourceAdditionalId", launchSourceAdditionalId },
                { "originId", originId }
            };
            return result;
        }
    }
}
