namespace BRITEVEX.Shared.SlotoClub
{
    public enum SlotoClubMessageType
    {
        Unknown,
        GainedClubPoints,
        GoalClubPoints,
        EarnedCoins,
        GainedClubPointsWithGoal,
        GainedClubPointsWithEarnedCoins,
        GainedRaffleClubPoints,
        GainedClubPointsForSpins,
        Achieved,
        AchievedLastPass,
        Expired,
        ExpiredLastPass,
        // the name another version's SlotoClubController gives the message of entering the club (it starts the club
        // timer, as SlotoClubTimerPresenter does on Achieved)
        ShowIntro = Achieved,
        // value chosen: no file of the sources gives it (SlotoClubController: the double-XP club bonus shows)
        ShowBonus = 12,
        // value chosen: no file of the sources gives it (SlotoClubController: a club round ended, the timer restarts)
        ClubRoundFinished = 13
    }
}
