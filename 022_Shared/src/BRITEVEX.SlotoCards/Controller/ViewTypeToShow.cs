/*
 * Selects whether CollectiblesNotifyController waits on its notifications (Popup) or only enqueues
 * them (MainBanner).
 */
namespace BRITEVEX.SlotoCards.Controller
{
    public enum ViewTypeToShow
    {
        Popup,
        MainBanner
    }
}
