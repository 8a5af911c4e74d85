/*
 * Main menu item kinds with values 0 to 9 in declaration order; MenuItem is last, at 9.
 */
namespace BRITEVEX.Arena.Panels.MainMenu
{
    public enum MenuItemType
    {
        Inbox,

        Fullscreen,

        RateUs,

        Settings,

        VipBox,

        About,

        PayTable,

        Language,

        Minimize,

        // value chosen
        MenuItem
    }
}
