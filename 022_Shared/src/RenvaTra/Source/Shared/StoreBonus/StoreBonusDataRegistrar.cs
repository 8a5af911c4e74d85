/*
 * Registers the data type used for the "daily_store_bonus" user bonus when it is claimed and when
 * it changes.
 */
using BRITEVEX.Bonuses.API.Models.StoreBonus;
using BRITEVEX.UserBonuses.API.Model;

namespace BRITEVEX.Shared.StoreBonus
{
    public class StoreBonusDataRegistrar : UserBonusDataRegistrar
    {
        public const string StoreBonus = "daily_store_bonus";

        public StoreBonusDataRegistrar()
        {
            // The same key is registered twice with the same payload type, once per operation, so
            // a claim and a change both carry a StoreBonusInfo.
            Register(StoreBonus, Operation.Claim, typeof(StoreBonusInfo));
            Register(StoreBonus, Operation.Change, typeof(StoreBonusInfo));
        }
    }
}
