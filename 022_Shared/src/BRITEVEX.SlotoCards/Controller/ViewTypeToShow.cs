namespace BRITEVEX.SlotoCards.Controller
{
    // How CollectiblesNotifyController shows the cards a user receives: the arena shows them one at a time, each waiting
    // for the user (Popup); the saga screen as the in-game banner, one after another without waiting (MainBanner).
    public enum ViewTypeToShow
    {
        Popup,
        MainBanner
    }
}
