/*
 * Mega bonus collect reply: id, value, type and status strings, resulting balance, evidence token
 * and nested MegaBonusInfo.
 */
namespace BRITEVEX.Bonuses.API.Models.MegaBonus
{
    public class CollectMegaBonusResponse
    {
        public long bonusId;
        public double bonusValue;
        public string bonusType;
        public string bonusOperationStatus;
        public double balance;
        public MegaBonusInfo bonusInfo;
        public string evidenceToken;
    }
}
