/*
 * Kinds of club progress message, numbered from Unknown 0 to ExpiredLastPass 11.
 */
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
        /// <summary>
        /// ShowIntro is an alias for Achieved (8). A member after it with no explicit value would
        /// be 9 and clash with AchievedLastPass, so ShowBonus carries 12 explicitly.
        /// </summary>
        ShowIntro = Achieved,
        // value chosen
        ShowBonus = 12,
        // value chosen
        ClubRoundFinished = 13
    }
}
