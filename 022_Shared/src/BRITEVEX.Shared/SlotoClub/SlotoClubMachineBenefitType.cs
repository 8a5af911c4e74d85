/*
 * Kinds of machine benefit in the club, numbered 0 to 3.
 */
namespace BRITEVEX.Shared.SlotoClub
{
    public enum SlotoClubMachineBenefitType
    {
        GameMania,
        ExclusiveGameGoldKnox,
        ExclusiveGameSinfulWins,
        LinkedJackpot
    }
}
