namespace BRITEVEX.Bonuses.API.Models.MysteryGift
{
    /// <summary>
    /// Adds nothing to BonusInfoBase, so only its type sets it apart.
    /// </summary>
    public class MysteryGiftBonusInfo : BonusInfoBase
    {
    }
}
