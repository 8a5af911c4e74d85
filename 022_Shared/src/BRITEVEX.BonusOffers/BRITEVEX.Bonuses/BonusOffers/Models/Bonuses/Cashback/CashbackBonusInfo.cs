/*
 * Bonus info that adds a cashback type string and a VIP flag to BonusInfoBase.
 */
namespace BRITEVEX.Bonuses.API.Models.Cashback {

    public class CashbackBonusInfo : BonusInfoBase {

        public string cashbackType;

        public bool cashbackVip;

    }

}
