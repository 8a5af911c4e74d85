using Evtero.Utils;
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Shared.Contracts
{
    public class SlotoCardsPackagesDto : IFastDeserializable
    {
        [Serialization("Packages")]
        public PackageItem[] Packages;

        public void Deserialize(IDictionary<string, object> data)
        {
            var array1 = (IDictionary<string, object>[])data["Packages"];
            Packages = new PackageItem[array1.Length];
            for (int index = 0; index < array1.Length; index++)
            {
                var itemInstance = new PackageItem();
                itemInstance.Deserialize(array1[index]);
                Packages[index] = itemInstance;
            }
        }
    }
}
