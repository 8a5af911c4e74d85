namespace BRITEVEX.Bonuses.API.Models.LucyGift
{
    /// <summary>
    /// The bonus info of Lucy's gift ("lucy_bonus"), as GiftUserBonusDataRegistrar registers it for giving up and using the
    /// bonus; the answer carries nothing beyond the common bonus info.
    /// </summary>
    public class LucyGiftBonusInfo : BonusInfoBase
    {
    }
}
