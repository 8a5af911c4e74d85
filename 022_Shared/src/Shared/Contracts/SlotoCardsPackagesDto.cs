/*
 * Reads card packages from the "Packages" entry of an event-data dictionary.
 */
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
            // The entry must hold an IDictionary<string, object> array, not a list. Each element
            // becomes a PackageItem at the same index, and an empty array gives an empty Packages.
            var packagesData = (IDictionary<string, object>[])data["Packages"];
            Packages = new PackageItem[packagesData.Length];
            for (int index = 0; index < packagesData.Length; index++)
            {
                var itemInstance = new PackageItem();
                itemInstance.Deserialize(packagesData[index]);
                Packages[index] = itemInstance;
            }
        }
    }
}
