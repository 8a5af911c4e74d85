namespace BRITEVEX.Bonuses.API.Models.Trivia
{
    /// <summary>
    /// Adds nothing to BonusInfoBase, so only its type sets it apart.
    /// </summary>
    public class TriviaBonusInfo : BonusInfoBase
    {
    }
}
