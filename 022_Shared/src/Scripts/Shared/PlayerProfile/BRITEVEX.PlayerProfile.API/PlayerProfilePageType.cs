/*
 * Four pages with values 0 to 3; every name after Trophies is an alias.
 */
namespace BRITEVEX.PlayerProfile.API
{
    public enum PlayerProfilePageType
    {
        Home = 0,
        Stash = 1,
        Inbox = 2,
        Trophies = 3,

        /// <summary>
        /// Aliases share values, so Friends, Gifts and Inbox all equal 2 and cannot appear as
        /// separate switch cases.
        /// </summary>
        Customization = Stash,
        Gifts = Inbox,
        Friends = Inbox,
        MyStats = Home,
        Export = Home,
        Badges = Trophies,
        Main = Home,
        Default = Home
    }
}
