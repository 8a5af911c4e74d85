/*
 * Store bonus payload; IsActive is true only when timeToActivate is exactly zero, so a negative
 * value reads as inactive.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Bonuses.API.Models.StoreBonus
{
    public class StoreBonusInfo : BonusInfoBase
    {
        public double amount;
        public long timeToActivate;

        public bool IsActive => timeToActivate == 0;
    }
}
