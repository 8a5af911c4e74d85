/*
 * Gift-sending triggers 0 to 2, with ArenaInit and OffersPopUp as aliases.
 */
namespace BRITEVEX.Shared.Gifts
{
    public enum SendGiftsTrigger
    {
        CollectCoupon,

        BackToLobby,

        BigWin,
        ArenaInit = BackToLobby,
        OffersPopUp = CollectCoupon
    }
}
