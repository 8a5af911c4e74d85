namespace BRITEVEX.Bonuses.API.Models.LucyGift
{
    /// <summary>
    /// Adds nothing to BonusInfoBase, so only its type sets it apart.
    /// </summary>
    public class LucyGiftBonusInfo : BonusInfoBase
    {
    }
}
