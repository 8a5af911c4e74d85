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

        // a plain menu item (the menu view shows its default icon): TopPanelMenuController gives the fullscreen item this
        // type outside the fullscreen mode. value chosen: no file of the sources gives it
        MenuItem
    }
}
