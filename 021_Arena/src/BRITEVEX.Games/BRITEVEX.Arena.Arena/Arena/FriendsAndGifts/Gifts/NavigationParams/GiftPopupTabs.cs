/*
 * Lists the gift popup tabs: send, collect, cards, or none selected.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
    public enum GiftPopupTabs
    {
        SendTab,
        CollectTab,
        SlotoCardsTab,
        None
    }
}
