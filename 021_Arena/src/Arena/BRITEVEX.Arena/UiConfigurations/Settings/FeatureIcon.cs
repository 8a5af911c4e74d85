/*
 * Identifies feature icons by explicit numeric values that skip some numbers. A new member added
 * without a value would take the previous value plus one.
 */
namespace BRITEVEX.Arena.UiConfigurations.Settings
{
    public enum FeatureIcon
    {
        /// <summary>
        /// None is 0, the default value of an uninitialized FeatureIcon.
        /// </summary>
        None = 0,
        Boosters = 1,
        /// <summary>
        /// 2 is unused, so casting 2 to FeatureIcon gives an undefined value, for which
        /// Enum.IsDefined returns false.
        /// </summary>
        SlotoClub = 3,
        Tournaments = 4,
        Adventures = 5,
        TelraniaRewards = 6,
        Gifts = 7,
        SlotoCards = 8,
        SnakesAndLadders = 9,
        Lobby = 10,
        BottomPanelInApp = 11,
        Classics = 12,
        Scoreboard = 13,
        Favorites = 14,
        BlastGame = 18,
        HiddenObject = 19,
        Clans = 20,
        SlotoCardsBingo = 22,
        PlayerProfile = 24,
        DoorsGame = 25,
        NewsFeed = 26,
        Go4It = 27,
        Stash = 28,
        LevelMap = 30,
        Auctions = 31,
        Dashes = 32,
        Saga = 33,
        // value chosen
        Badge = 34,
        // value chosen
        Bakery = 35,
        Challenges = 36,
        // value chosen
        Raffles = 37,
        // value chosen
        SlotoTales = 38
    }
}
