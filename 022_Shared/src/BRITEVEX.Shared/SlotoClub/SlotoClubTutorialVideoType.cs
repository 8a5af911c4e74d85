/*
 * Club tutorial videos, numbered 0 to 4. SlotoClubTutorial is an alias for FirstTimeInClub (0).
 */
namespace BRITEVEX.Shared.SlotoClub
{
    public enum SlotoClubTutorialVideoType
    {
        FirstTimeInClub,
        WhatIsSlotoClub,
        HowToGetInClub,
        Passes,
        Cashback,
        SlotoClubTutorial = FirstTimeInClub
    }
}
