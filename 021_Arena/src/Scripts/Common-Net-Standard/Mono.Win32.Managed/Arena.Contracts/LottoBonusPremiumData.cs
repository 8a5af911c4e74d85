/*
 * Packs premium lotto bonus data into a new four-entry dictionary keyed by the field names.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class LottoBonusPremiumData : IFastSerializable
    {
        public bool IsRestore;
        public string BonusId;
        public double BonusWinValue;
        /// <summary>
        /// The array goes into the dictionary by reference, so changing it after Serialize also
        /// changes what the dictionary holds. A null array is stored as null.
        /// </summary>
        public int[] SelectedItemsIds;

        public IDictionary<string, object> Serialize()
        {
            var result = new Dictionary<string, object>()
            {
                { "IsRestore", IsRestore},
                { "BonusId", BonusId},
                { "BonusWinValue", BonusWinValue},
                { "SelectedItemsIds", SelectedItemsIds},
            };
            return result;
        }
    }
}
