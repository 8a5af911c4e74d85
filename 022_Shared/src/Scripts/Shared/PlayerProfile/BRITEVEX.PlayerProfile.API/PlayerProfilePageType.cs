namespace BRITEVEX.PlayerProfile.API
{
    public enum PlayerProfilePageType
    {
        Home = 0,
        Stash = 1,
        Inbox = 2,
        Trophies = 3,

        // the name the lobby's stash icon (StashIconController) gives the profile page it opens: the stash
        Customization = Stash,

        // the names the gift openers (OpenGiftsPopupDeeplinkCommand, OpenGiftsEventBus, the inbox icon) give the profile page
        // that holds the gifts, where OpenGiftsUserActionBase opens Inbox in the same case: the inbox
        Gifts = Inbox,
        Friends = Inbox,

        // the name the lobby's profile icon (PlayerProfileIconController) gives the page it opens the profile on: its home
        MyStats = Home,

        // the name the in-app message's profile action (OpenPlayerProfileUserAction) gives the page it opens the profile on: its home
        Export = Home,

        // the name OpenBadgeUserAction gives the profile page of the player's badges: the trophies page
        Badges = Trophies,
        // the name FeatureIconEventHandlerController gives the profile's first page: its home
        Main = Home,
        // the name the top panel's avatar (TopPanelProfileController) gives the page it opens the profile on: its home
        Default = Home
    }
}
