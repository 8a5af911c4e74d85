namespace BRITEVEX.Bonuses.API.Models.Trivia
{
    /// <summary>
    /// The bonus info of the trivia gift ("trivia"), as GiftUserBonusDataRegistrar registers it for giving up and using the
    /// bonus; the answer carries nothing beyond the common bonus info.
    /// </summary>
    public class TriviaBonusInfo : BonusInfoBase
    {
    }
}
