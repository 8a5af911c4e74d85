/*
 * Special bonus collect reply with a nullable bonusValue; Empty is one shared instance with
 * default fields, and it is the same object wherever it is used.
 */
namespace BRITEVEX.Bonuses.API.Models.SpecialBonus
{
    public class CollectSpecialBonusResponse
    {
        public static readonly CollectSpecialBonusResponse Empty = new CollectSpecialBonusResponse();

        public double balance;
        public long bonusId;
        public SpecialBonusInfo bonusInfo;
        public string bonusOperationStatus;
        public string bonusType;
        public double? bonusValue;
        public int errorCode;
    }
}
