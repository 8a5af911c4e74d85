namespace BRITEVEX.Bonuses.API.Models.MysteryGift
{
    /// <summary>
    /// The bonus info of a mystery gift given up ("mystery_bonus"), as GiftUserBonusDataRegistrar registers it (the bonus used
    /// answers with <see cref="CollectMysteryGiftBonusInfo"/>); the answer carries nothing beyond the common bonus info.
    /// </summary>
    public class MysteryGiftBonusInfo : BonusInfoBase
    {
    }
}
