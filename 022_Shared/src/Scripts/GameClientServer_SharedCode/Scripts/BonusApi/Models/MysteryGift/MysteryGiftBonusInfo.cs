/*
 * Mystery gift collect payload carrying only an evidence token string.
 */
namespace BRITEVEX.Bonuses.API.Models.MysteryGift
{
    public class CollectMysteryGiftBonusInfo : BonusInfoBase
    {
        public string evidenceToken;
    }
}
