/*
 * Bonus info type that adds a single string field, EvidenceToken, to BonusInfoBase.
 */
namespace BRITEVEX.Bonuses.API.Models.LottoBonus
{
    public class CollectLottoBonusInfo : BonusInfoBase
    {
        public string EvidenceToken;
    }
}
