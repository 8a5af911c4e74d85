/*
 * Carries the store id and assets tag for InitInGameStore; Serialize puts each field into the
 * dictionary under its own name.
 */
#region

using System.Collections.Generic;
using EventBus.Events.Data;

#endregion

namespace BRITEVEX.Machines.Slots.Components.Calendar.ModulesReferences.Dto
{
    public class InGameStoreInitDto : IFastSerializable
    {
        public string StoreId;
        public string AssetsTag;

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
            {
                {"StoreId", StoreId},
                {"AssetsTag", AssetsTag},
            };
        }
    }
}
