/*
 * Server reply saying whether a bonus needs recovery; the type arrives as a string and is mapped
 * to BonusTypeId on each read.
 */
using System.Linq;

namespace BRITEVEX.Bonuses.API.Models
{
    public class NeedRecoveryResponse
    {
        public string bonusType;
        public bool needRecover;

        private readonly BonusTypeId[] _supportedRecoveryTypes =
        {
            BonusTypeId.MegaBonus,
            BonusTypeId.GoldenSpin,
            BonusTypeId.LottoBonusPremium
        };

        public BonusTypeId BonusTypeId => BonusTypeIdConverter.ToBonusTypeId(bonusType);

        /// <summary>
        /// True only when needRecover is set and the type is MegaBonus, GoldenSpin or
        /// LottoBonusPremium; an unrecognised string maps to Unknown and yields false.
        /// </summary>
        public bool RecoveryNeeded()
        {
            return needRecover && _supportedRecoveryTypes.Contains(BonusTypeId);
        }
    }
}
