/*
 * Club arena tutorial videos, numbered 0 to 4.
 */
namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    public enum ClubArenaTutorialType
    {
        LucyFirstVideo,
        LucySecondVideo,
        LucyThirdVideo,
        LucyFourthVideo,
        LucyWelcomeClubVideo
    }
}
