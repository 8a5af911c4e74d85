/*
 * Package identifier read from the "PackageId" key: a missing key throws, and a null value gives a
 * null PackageId.
 */
using Evtero.Utils;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class PackageItem : IFastDeserializable
    {
        [Serialization("PackageId")]
        public string PackageId;

        public void Deserialize(IDictionary<string, object> data)
        {
            PackageId = (string)data["PackageId"];
        }
    }
}
