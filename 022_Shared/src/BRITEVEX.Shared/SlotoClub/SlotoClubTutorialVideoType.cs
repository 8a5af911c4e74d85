namespace BRITEVEX.Shared.SlotoClub
{
    public enum SlotoClubTutorialVideoType
    {
        FirstTimeInClub,
        WhatIsSlotoClub,
        HowToGetInClub,
        Passes,
        Cashback,
        // the name another version's SlotoClubController gives the video shown the first time in the club
        SlotoClubTutorial = FirstTimeInClub
    }
}
