namespace BRITEVEX.Bonuses.API.Models.LottoBonus
{
    // the info a collected lotto bonus carries: the token its sharing proves the win with
    public class CollectLottoBonusInfo : BonusInfoBase
    {
        public string EvidenceToken;
    }
}
