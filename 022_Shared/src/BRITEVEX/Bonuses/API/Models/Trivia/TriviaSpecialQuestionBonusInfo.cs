namespace BRITEVEX.Bonuses.API.Models.Trivia
{
    /// <summary>
    /// The bonus info of the trivia's special question gift ("TRIVIA_SPECIAL_QUESTION"), as GiftUserBonusDataRegistrar
    /// registers it for giving up and using the bonus; the answer carries nothing beyond the common bonus info.
    /// </summary>
    public class TriviaSpecialQuestionBonusInfo : BonusInfoBase
    {
    }
}
